/*
 * RDB snapshot and AOF rewrite status read from the server, every field kept as the server's text.
 * A full read fills RdbLastBgsaveStatus, which the tests check.
 */
namespace Assistant.Models {
    public class RedisPersistenceModel {
        public string Loading { get; set; }
        public string RdbChangesSinceLastSave { get; set; }
        public string RdbBgsaveInProgress { get; set; }
        public string RdbLastSaveTime { get; set; }
        public string RdbLastBgsaveStatus { get; set; }
        public string RdbLastBgsaveTimeSec { get; set; }
        public string RdbCurrentBgsaveTimeSec { get; set; }
        public string AofEnabled { get; set; }
        public string AofRewriteInProgress { get; set; }
        public string AofRewriteScheduled { get; set; }
        public string AofLastRewriteTimeSec { get; set; }
        public string AofCurrentRewriteTimeSec { get; set; }
        public string AofLastBgrewritestatus { get; set; }
        public string AofLastWriteStatus { get; set; }
    }
}
