/*
 * Replication status as text; a standalone server reports Role "master". The monitor model leaves
 * this section null.
 */
namespace Assistant.Models {
    public class RedisReplicationModel {
        public string Role { get; set; }
        public string ConnectedSlaves { get; set; }
        public string MasterReplOffset { get; set; }
        public string ReplBacklogActive { get; set; }
        public string ReplBacklogSize { get; set; }
        public string ReplBacklogFirstByteOffset { get; set; }
        public string ReplBacklogHistlen { get; set; }
    }
}
