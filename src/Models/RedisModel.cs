/*
 * One server as the connect form gives it (name, host, port and password) plus a section model for
 * each group of server info. getRedisModel with full info fills every section. Without full info
 * each section exists but its fields stay null. getRedisModelForMonitor leaves
 * RedisReplicationModel null.
 */
namespace Assistant.Models {
    public class RedisModel {
        public string Name { get; set; }
        public string Host { get; set; }
        /// <summary>
        /// Held as text so the form can bind to it; callers int.Parse it before connecting or
        /// closing.
        /// </summary>
        public string Port { get; set; }
        public string Password { get; set; }
        public bool IsChecked { get; set; }
        public RedisServerDetailModel RedisServerDetailModel { get; set; }
        public RedisClientModel RedisClientModel { get; set; }
        public RedisMemoryModel RedisMemoryModel { get; set; }
        public RedisPersistenceModel RedisPersistenceModel { get; set; }
        public RedisStatsModel RedisStatsModel { get; set; }
        public RedisReplicationModel RedisReplicationModel { get; set; }
        public RedisCpuModel RedisCpuModel { get; set; }
        public RedisClusterModel RedisClusterModel { get; set; }
        public RedisKeyspaceModel RedisKeyspaceModel { get; set; }
    }
}
