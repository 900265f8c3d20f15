/*
 * Server counters and rates as text. The dashboard reads the instantaneous ones.
 * InstantaneousInputKbps and InstantaneousOutputKbps hold decimals with a dot and parse as doubles
 * under the invariant culture, and InstantaneousOpsPerSec parses as an integer. Parsing the kbps
 * values under a culture whose decimal separator is a comma would misread them.
 */
namespace Assistant.Models {
    public class RedisStatsModel {
        public string TotalConnectionsReceived { get; set; }
        public string TotalCommandsProcessed { get; set; }
        public string InstantaneousOpsPerSec { get; set; }
        public string TotalNetInputBytes { get; set; }
        public string TotalNetOutputBytes { get; set; }
        public string InstantaneousInputKbps { get; set; }
        public string InstantaneousOutputKbps { get; set; }
        public string RejectedConnections { get; set; }
        public string SyncFull { get; set; }
        public string SyncPartialOk { get; set; }
        public string SyncPartialErr { get; set; }
        public string ExpiredKeys { get; set; }
        public string EvictedKeys { get; set; }
        public string KeyspaceHits { get; set; }
        public string KeyspaceMisses { get; set; }
        public string PubsubChannels { get; set; }
        public string PubsubPatterns { get; set; }
        public string LatestForkUsec { get; set; }
        public string MigrateCachedSockets { get; set; }
    }
}
