/*
 * Turns connection details (host, port, password) into per-server RedisRepository objects and
 * builds view models from them, caching one repository per "host:port" text key in a dictionary.
 * Every read or write method below, and both model builders when they query the server, go through
 * GetRedisRepository first, so the first call for a host and port creates the repository and later
 * calls reuse it until Close removes it. The two model builders take the sectioned server info
 * that the repository's ServerInfo returns and copy known entries into typed section models. The
 * remaining methods are one-line forwards that add no logic beyond choosing the cached repository
 * and, in a few cases, fixing an argument such as the pattern "*" or the text "New Item".
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Models;
using Assistant.service;

namespace Assistant.ViewModels
{
    /// <summary>
    /// Holds no state besides the repository cache, so every instance keeps its own set of
    /// repositories, and two instances given the same host and port each create and close their
    /// own.
    /// </summary>
    public class RedisDetailService
    {
        private readonly Dictionary<string, RedisRepository> _redisRepositories = new Dictionary<string, RedisRepository>();

        /// <summary>
        /// Returns the cached repository for host and port, creating it on first use. The password
        /// (null by default) and the fixed last constructor argument are only used at creation: a
        /// later call with the same host and port but a different password gets the repository made
        /// by the first call, unchanged. To connect with another password, call Close for that host
        /// and port first.
        /// </summary>
        public RedisRepository GetRedisRepository(string host, int port, string password = null)
        {
            var key = $"{host}:{port}";
            // Checking ContainsKey before Add matters because Dictionary.Add throws on a duplicate
            // key; with the check, a second call for the same key skips creation and falls through
            // to the lookup.
            if (!_redisRepositories.ContainsKey(key))
            {
                _redisRepositories.Add(key, new RedisRepository(host, port, password,0));
            }
            // Reached on both paths, so the caller always gets the one cached instance, whether it
            // was just created or made by an earlier call.
            return _redisRepositories[key];
        }

        /// <summary>
        /// Closes a cached repository and drops its entry, so a later call with the same host and
        /// port connects anew. An unknown host:port is ignored.
        /// </summary>
        public void Close(string host, int port)
        {
            // The key must be built exactly as in GetRedisRepository; any change to the format
            // there has to be mirrored here, or Close would stop finding entries.
            var key = $"{host}:{port}";
            if (_redisRepositories.ContainsKey(key))
            {
                // The repository is closed before its entry is removed, so the instance being
                // closed is still the cached one. If Close throws, Remove is not reached and the
                // entry stays in the cache.
                _redisRepositories[key].Close();
                _redisRepositories.Remove(key);
            }
        }

        /// <summary>
        /// Builds a RedisModel for one connection. With moreServerInfo false (the default) no
        /// server call is made at all and every section model is a freshly constructed, unfilled
        /// object; only Name, Host, Port, Password and IsChecked carry real data. With
        /// moreServerInfo true it reads the server info once and fills nine section models from it.
        /// Any property whose key is absent from the server's reply keeps its default from the
        /// model class.
        /// </summary>
        public RedisModel getRedisModel(string name, string host, int port, string password = null, bool moreServerInfo = false)
        {
            // All nine section models are created before any server call, so the returned
            // RedisModel never holds null for these sections, even when moreServerInfo is false or
            // a section is missing from the reply.
            var redisServerDetailModel = new RedisServerDetailModel();
            var redisClientModel = new RedisClientModel();
            var redisMemoryModel = new RedisMemoryModel()
            {
            };
            var redisPersistenceModel = new RedisPersistenceModel();
            var redisStatsModel = new RedisStatsModel();
            var redisReplicationModel = new RedisReplicationModel();
            var redisCpuModel = new RedisCpuModel();
            var redisClusterModel = new RedisClusterModel();
            var redisKeyspaceModel = new RedisKeyspaceModel();

            // Only this branch touches the repository, so a call with moreServerInfo false neither
            // creates a cache entry nor needs the server to be reachable.
            if (moreServerInfo)
            {
                // ServerInfo is called with null rather than a section name, and the single result
                // is then searched for every section this method knows, in contrast to the monitor
                // method, which asks for its five sections one by one.
                var serverInfo = GetRedisRepository(host, port, password).ServerInfo(null);
                // Each element is a group whose Key is a section name and whose items are
                // key/value pairs. Sections whose name matches no case below are skipped silently,
                // and matching is by exact, case-sensitive text, so "cpu" would not match "CPU".
                foreach (var info in serverInfo)
                {
                    switch (info.Key)
                    {
                        // Server section: each matched key is copied as the raw string value; keys
                        // without a case are ignored. If a key appeared twice, the later value
                        // would overwrite the earlier one.
                        case "Server":
                            foreach (var item in info)
                            {
                                // Matching is on the exact key text, so a renamed field in the
                                // server reply simply leaves the model property at its default
                                // instead of raising an error.
                                switch (item.Key)
                                {
                                    case "redis_version":
                                        redisServerDetailModel.RedisVersion = item.Value;
                                        break;

                                    case "redis_git_sha1":
                                        redisServerDetailModel.RedisGitSHA1 = item.Value;
                                        break;

                                    case "redis_build_id":
                                        redisServerDetailModel.RedisBuildId = item.Value;
                                        break;

                                    case "redis_mode":
                                        redisServerDetailModel.RedisMode = item.Value;
                                        break;

                                    case "os":
                                        redisServerDetailModel.Os = item.Value;
                                        break;

                                    case "arch_bits":
                                        redisServerDetailModel.ArchBits = item.Value;
                                        break;

                                    case "multiplexing_api":
                                        redisServerDetailModel.MultiplexingApi = item.Value;
                                        break;

                                    case "process_id":
                                        redisServerDetailModel.ProcessId = item.Value;
                                        break;

                                    case "run_id":
                                        redisServerDetailModel.RunId = item.Value;
                                        break;

                                    // The port reported by the server is stored separately from
                                    // the Port the caller passed in, which ends up on RedisModel
                                    // itself; the two can differ, for example behind port
                                    // forwarding.
                                    case "tcp_port":
                                        redisServerDetailModel.TCPPort = item.Value;
                                        break;

                                    // Uptime is kept as text in both seconds and days; nothing
                                    // here converts or checks that the two agree.
                                    case "uptime_in_seconds":
                                        redisServerDetailModel.UptimeInSeconds = item.Value;
                                        break;

                                    case "uptime_in_days":
                                        redisServerDetailModel.UptimeInDays = item.Value;
                                        break;

                                    case "executable":
                                        redisServerDetailModel.Executable = item.Value;
                                        break;

                                    case "config_file":
                                        redisServerDetailModel.ConfigFile = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Clients section: only the connected and blocked client counts are taken,
                        // both kept as strings.
                        case "Clients":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "connected_clients":
                                        redisClientModel.ConnectedClients = item.Value;
                                        break;

                                    case "blocked_clients":
                                        redisClientModel.BlockedClients = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Memory section: most fields are taken from the "_human" variants, which
                        // are text meant for display, while the raw RSS byte count is also read so
                        // there is one numeric value.
                        case "Memory":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "used_memory_human":
                                        redisMemoryModel.UsedMemory = item.Value;
                                        break;

                                    case "used_memory_rss_human":
                                        redisMemoryModel.UsedMemoryRSS = item.Value;
                                        break;

                                    case "used_memory_rss":
                                        // The only value in this method converted to a number.
                                        // double.Parse uses the current culture and throws on text
                                        // it cannot read; such an exception leaves this method
                                        // without returning a model. An integer byte count like
                                        // "1048576" becomes 1048576.0.
                                        redisMemoryModel.UsedMemoryRSSNum = double.Parse(item.Value);
                                        break;

                                    case "used_memory_peak_human":
                                        redisMemoryModel.UsedMemoryPeak = item.Value;
                                        break;

                                    case "total_system_memory_human":
                                        redisMemoryModel.TotalSystemMemory = item.Value;
                                        break;

                                    case "used_memory_lua_human":
                                        redisMemoryModel.UsedMemoryLua = item.Value;
                                        break;

                                    case "maxmemory_human":
                                        redisMemoryModel.Maxmemory = item.Value;
                                        break;

                                    case "maxmemory_policy":
                                        redisMemoryModel.MaxmemoryPolicy = item.Value;
                                        break;

                                    case "mem_fragmentation_ratio":
                                        redisMemoryModel.MemFragmentationRatio = item.Value;
                                        break;

                                    case "mem_allocator":
                                        redisMemoryModel.MemAllocator = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Persistence section: RDB and AOF status fields are copied as strings,
                        // flags like loading or aof_enabled included, so callers see "0" or "1"
                        // rather than booleans.
                        case "Persistence":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "loading":
                                        redisPersistenceModel.Loading = item.Value;
                                        break;

                                    case "rdb_changes_since_last_save":
                                        redisPersistenceModel.RdbChangesSinceLastSave = item.Value;
                                        break;

                                    case "rdb_bgsave_in_progress":
                                        redisPersistenceModel.RdbBgsaveInProgress = item.Value;
                                        break;

                                    case "rdb_last_save_time":
                                        redisPersistenceModel.RdbLastSaveTime = item.Value;
                                        break;

                                    case "rdb_last_bgsave_status":
                                        redisPersistenceModel.RdbLastBgsaveStatus = item.Value;
                                        break;

                                    case "rdb_last_bgsave_time_sec":
                                        redisPersistenceModel.RdbLastBgsaveTimeSec = item.Value;
                                        break;

                                    case "rdb_current_bgsave_time_sec":
                                        redisPersistenceModel.RdbCurrentBgsaveTimeSec = item.Value;
                                        break;

                                    case "aof_enabled":
                                        redisPersistenceModel.AofEnabled = item.Value;
                                        break;

                                    case "aof_rewrite_in_progress":
                                        redisPersistenceModel.AofRewriteInProgress = item.Value;
                                        break;

                                    case "aof_rewrite_scheduled":
                                        redisPersistenceModel.AofRewriteScheduled = item.Value;
                                        break;

                                    case "aof_last_rewrite_time_sec":
                                        redisPersistenceModel.AofLastRewriteTimeSec = item.Value;
                                        break;

                                    case "aof_current_rewrite_time_sec":
                                        redisPersistenceModel.AofCurrentRewriteTimeSec = item.Value;
                                        break;

                                    case "aof_last_bgrewrite_status":
                                        redisPersistenceModel.AofLastBgrewritestatus = item.Value;
                                        break;

                                    case "aof_last_write_status":
                                        redisPersistenceModel.AofLastWriteStatus = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Stats section: counters and rates are copied as text without parsing, so
                        // none of them can throw here, unlike the RSS value above.
                        case "Stats":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "total_connections_received":
                                        redisStatsModel.TotalConnectionsReceived = item.Value;
                                        break;

                                    case "total_commands_processed":
                                        redisStatsModel.TotalCommandsProcessed = item.Value;
                                        break;

                                    case "instantaneous_ops_per_sec":
                                        redisStatsModel.InstantaneousOpsPerSec = item.Value;
                                        break;

                                    case "total_net_input_bytes":
                                        redisStatsModel.TotalNetInputBytes = item.Value;
                                        break;

                                    case "total_net_output_bytes":
                                        redisStatsModel.TotalNetOutputBytes = item.Value;
                                        break;

                                    case "instantaneous_input_kbps":
                                        redisStatsModel.InstantaneousInputKbps = item.Value;
                                        break;

                                    case "instantaneous_output_kbps":
                                        redisStatsModel.InstantaneousOutputKbps = item.Value;
                                        break;

                                    case "rejected_connections":
                                        redisStatsModel.RejectedConnections = item.Value;
                                        break;

                                    case "sync_full":
                                        redisStatsModel.SyncFull = item.Value;
                                        break;

                                    case "sync_partial_ok":
                                        redisStatsModel.SyncPartialOk = item.Value;
                                        break;

                                    case "sync_partial_err":
                                        redisStatsModel.SyncPartialErr = item.Value;
                                        break;

                                    case "expired_keys":
                                        redisStatsModel.ExpiredKeys = item.Value;
                                        break;

                                    case "evicted_keys":
                                        redisStatsModel.EvictedKeys = item.Value;
                                        break;

                                    case "keyspace_hits":
                                        redisStatsModel.KeyspaceHits = item.Value;
                                        break;

                                    case "keyspace_misses":
                                        redisStatsModel.KeyspaceMisses = item.Value;
                                        break;

                                    case "pubsub_channels":
                                        redisStatsModel.PubsubChannels = item.Value;
                                        break;

                                    case "pubsub_patterns":
                                        redisStatsModel.PubsubPatterns = item.Value;
                                        break;

                                    case "latest_fork_usec":
                                        redisStatsModel.LatestForkUsec = item.Value;
                                        break;

                                    case "migrate_cached_sockets":
                                        redisStatsModel.MigrateCachedSockets = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Replication section: only the role, replica count and backlog fields are
                        // read; any other key in this section, such as per-replica entries, falls
                        // through the switch unused.
                        case "Replication":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "role":
                                        redisReplicationModel.Role = item.Value;
                                        break;

                                    case "connected_slaves":
                                        redisReplicationModel.ConnectedSlaves = item.Value;
                                        break;

                                    case "master_repl_offset":
                                        redisReplicationModel.MasterReplOffset = item.Value;
                                        break;

                                    case "repl_backlog_active":
                                        redisReplicationModel.ReplBacklogActive = item.Value;
                                        break;

                                    case "repl_backlog_size":
                                        redisReplicationModel.ReplBacklogSize = item.Value;
                                        break;

                                    case "repl_backlog_first_byte_offset":
                                        redisReplicationModel.ReplBacklogFirstByteOffset = item.Value;
                                        break;

                                    case "repl_backlog_histlen":
                                        redisReplicationModel.ReplBacklogHistlen = item.Value;
                                        break;
                                }
                            }
                            break;
                        // CPU section: the four CPU time values are copied as reported, as
                        // strings.
                        case "CPU":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "used_cpu_sys":
                                        redisCpuModel.UsedCpuSys = item.Value;
                                        break;

                                    case "used_cpu_user":
                                        redisCpuModel.UsedCpuUser = item.Value;
                                        break;

                                    case "used_cpu_sys_children":
                                        redisCpuModel.UsedCpuSysChildren = item.Value;
                                        break;

                                    case "used_cpu_user_children":
                                        redisCpuModel.UsedCpuUserChildren = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Cluster section: a plain if is used because only one key is wanted;
                        // every other item in the section is passed over.
                        case "Cluster":
                            foreach (var item in info)
                            {
                                if (item.Key == "cluster_enabled")
                                {
                                    redisClusterModel.ClusterEnabled = item.Value;
                                }
                            }
                            break;
                        // Keyspace section: there are cases only for db0 through db15, so a server
                        // that reports db16 or higher has those entries dropped. Each value is
                        // stored as the server's whole summary string for that database.
                        case "Keyspace":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "db0":
                                        redisKeyspaceModel.Db0 = item.Value;
                                        break;

                                    case "db1":
                                        redisKeyspaceModel.Db1 = item.Value;
                                        break;

                                    case "db2":
                                        redisKeyspaceModel.Db2 = item.Value;
                                        break;

                                    case "db3":
                                        redisKeyspaceModel.Db3 = item.Value;
                                        break;

                                    case "db4":
                                        redisKeyspaceModel.Db4 = item.Value;
                                        break;

                                    case "db5":
                                        redisKeyspaceModel.Db5 = item.Value;
                                        break;

                                    case "db6":
                                        redisKeyspaceModel.Db6 = item.Value;
                                        break;

                                    case "db7":
                                        redisKeyspaceModel.Db7 = item.Value;
                                        break;

                                    case "db8":
                                        redisKeyspaceModel.Db8 = item.Value;
                                        break;

                                    case "db9":
                                        redisKeyspaceModel.Db9 = item.Value;
                                        break;

                                    case "db10":
                                        redisKeyspaceModel.Db10 = item.Value;
                                        break;

                                    case "db11":
                                        redisKeyspaceModel.Db11 = item.Value;
                                        break;

                                    case "db12":
                                        redisKeyspaceModel.Db12 = item.Value;
                                        break;

                                    case "db13":
                                        redisKeyspaceModel.Db13 = item.Value;
                                        break;

                                    case "db14":
                                        redisKeyspaceModel.Db14 = item.Value;
                                        break;

                                    case "db15":
                                        redisKeyspaceModel.Db15 = item.Value;
                                        break;

                                }
                            }
                            break;
                    }
                }
            }



            // Assembles the result from the arguments and the section models. Port is turned into
            // text with ToString, so 6379 becomes "6379"; the password is passed through as given,
            // possibly null; IsChecked always starts false.
            return new RedisModel()
            {
                Name = name,
                Host = host,
                Port = port.ToString(),
                Password = password,
                IsChecked = false,
                RedisServerDetailModel = redisServerDetailModel,
                RedisClientModel = redisClientModel,
                RedisMemoryModel = redisMemoryModel,
                RedisPersistenceModel = redisPersistenceModel,
                RedisStatsModel = redisStatsModel,
                RedisReplicationModel = redisReplicationModel,
                RedisCpuModel = redisCpuModel,
                RedisClusterModel = redisClusterModel,
                RedisKeyspaceModel = redisKeyspaceModel
            };
        }

        /// <summary>
        /// Builds a lighter RedisModel for repeated monitoring: it always queries the server, asks
        /// only for the Server, Clients, Memory, Keyspace and Stats sections, and fills just those
        /// five models. Unlike getRedisModel there is no flag, so each call reaches the repository
        /// and creates the cache entry if needed.
        /// </summary>
        public RedisModel getRedisModelForMonitor(string name, string host, int port, string password = null)
        {
            var redisServerDetailModel = new RedisServerDetailModel();
            var redisClientModel = new RedisClientModel();
            var redisMemoryModel = new RedisMemoryModel()
            {
            };
// Persistence, Replication, CPU and Cluster models are never created here, and the result below
// does not assign them.
var redisKeyspaceModel = new RedisKeyspaceModel();           
var redisStatsModel = new RedisStatsModel();
            // The repository is fetched once and reused for all five section calls, so the cache
            // lookup happens a single time per call of this method.
            var repository = GetRedisRepository(host, port, password);
                // Five separate ServerInfo calls, one per section name. Their order here does not
                // change the outcome, since each section fills its own model.
                var serverInfo = repository.ServerInfo("Server");
                var serverClients = repository.ServerInfo("Clients");
                var serverMemory = repository.ServerInfo("Memory");
                var serverKeyspace = repository.ServerInfo("Keyspace");
                var serverStats = repository.ServerInfo("Stats");

                // Concat joins the five results into one sequence, read in the order Server,
                // Clients, Memory, Keyspace, Stats. If a call returned a group for an unrequested
                // section, a case below would still handle it or the switch would skip it, so the
                // switch does not rely on each call returning only its own section.
                foreach (var info in serverInfo.Concat(serverClients).Concat(serverMemory).Concat(serverKeyspace).Concat(serverStats))
                {
                    switch (info.Key)
                    {
                        // Same mapping as getRedisModel's Server case; a change to one copy has to
                        // be repeated in the other for the two views to stay in step.
                        case "Server":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "redis_version":
                                        redisServerDetailModel.RedisVersion = item.Value;
                                        break;

                                    case "redis_git_sha1":
                                        redisServerDetailModel.RedisGitSHA1 = item.Value;
                                        break;

                                    case "redis_build_id":
                                        redisServerDetailModel.RedisBuildId = item.Value;
                                        break;

                                    case "redis_mode":
                                        redisServerDetailModel.RedisMode = item.Value;
                                        break;

                                    case "os":
                                        redisServerDetailModel.Os = item.Value;
                                        break;

                                    case "arch_bits":
                                        redisServerDetailModel.ArchBits = item.Value;
                                        break;

                                    case "multiplexing_api":
                                        redisServerDetailModel.MultiplexingApi = item.Value;
                                        break;

                                    case "process_id":
                                        redisServerDetailModel.ProcessId = item.Value;
                                        break;

                                    case "run_id":
                                        redisServerDetailModel.RunId = item.Value;
                                        break;

                                    case "tcp_port":
                                        redisServerDetailModel.TCPPort = item.Value;
                                        break;

                                    case "uptime_in_seconds":
                                        redisServerDetailModel.UptimeInSeconds = item.Value;
                                        break;

                                    case "uptime_in_days":
                                        redisServerDetailModel.UptimeInDays = item.Value;
                                        break;

                                    case "executable":
                                        redisServerDetailModel.Executable = item.Value;
                                        break;

                                    case "config_file":
                                        redisServerDetailModel.ConfigFile = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Only connected and blocked clients are read, as in getRedisModel.
                        case "Clients":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "connected_clients":
                                        redisClientModel.ConnectedClients = item.Value;
                                        break;

                                    case "blocked_clients":
                                        redisClientModel.BlockedClients = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Same memory mapping as getRedisModel, so the same display strings and
                        // the one numeric RSS value are filled.
                        case "Memory":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "used_memory_human":
                                        redisMemoryModel.UsedMemory = item.Value;
                                        break;

                                    case "used_memory_rss_human":
                                        redisMemoryModel.UsedMemoryRSS = item.Value;
                                        break;

                                    case "used_memory_rss":
                                        // As in getRedisModel, a value double.Parse cannot read
                                        // throws out of the whole call; a monitor calling this
                                        // repeatedly gets that exception on each call.
                                        redisMemoryModel.UsedMemoryRSSNum = double.Parse(item.Value);
                                        break;

                                    case "used_memory_peak_human":
                                        redisMemoryModel.UsedMemoryPeak = item.Value;
                                        break;

                                    case "total_system_memory_human":
                                        redisMemoryModel.TotalSystemMemory = item.Value;
                                        break;

                                    case "used_memory_lua_human":
                                        redisMemoryModel.UsedMemoryLua = item.Value;
                                        break;

                                    case "maxmemory_human":
                                        redisMemoryModel.Maxmemory = item.Value;
                                        break;

                                    case "maxmemory_policy":
                                        redisMemoryModel.MaxmemoryPolicy = item.Value;
                                        break;

                                    case "mem_fragmentation_ratio":
                                        redisMemoryModel.MemFragmentationRatio = item.Value;
                                        break;

                                    case "mem_allocator":
                                        redisMemoryModel.MemAllocator = item.Value;
                                        break;
                                }
                            }
                            break;
                        // Again only db0 through db15 have cases; any higher database numbers are
                        // left out of the model.
                        case "Keyspace":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "db0":
                                        redisKeyspaceModel.Db0 = item.Value;
                                        break;

                                    case "db1":
                                        redisKeyspaceModel.Db1 = item.Value;
                                        break;

                                    case "db2":
                                        redisKeyspaceModel.Db2 = item.Value;
                                        break;

                                    case "db3":
                                        redisKeyspaceModel.Db3 = item.Value;
                                        break;

                                    case "db4":
                                        redisKeyspaceModel.Db4 = item.Value;
                                        break;

                                    case "db5":
                                        redisKeyspaceModel.Db5 = item.Value;
                                        break;

                                    case "db6":
                                        redisKeyspaceModel.Db6 = item.Value;
                                        break;

                                    case "db7":
                                        redisKeyspaceModel.Db7 = item.Value;
                                        break;

                                    case "db8":
                                        redisKeyspaceModel.Db8 = item.Value;
                                        break;

                                    case "db9":
                                        redisKeyspaceModel.Db9 = item.Value;
                                        break;

                                    case "db10":
                                        redisKeyspaceModel.Db10 = item.Value;
                                        break;

                                    case "db11":
                                        redisKeyspaceModel.Db11 = item.Value;
                                        break;

                                    case "db12":
                                        redisKeyspaceModel.Db12 = item.Value;
                                        break;

                                    case "db13":
                                        redisKeyspaceModel.Db13 = item.Value;
                                        break;

                                    case "db14":
                                        redisKeyspaceModel.Db14 = item.Value;
                                        break;

                                    case "db15":
                                        redisKeyspaceModel.Db15 = item.Value;
                                        break;

                                }
                            }
                            break;
                        // Stats values are copied as text, the same fields as getRedisModel reads.
                        case "Stats":
                            foreach (var item in info)
                            {
                                switch (item.Key)
                                {
                                    case "total_connections_received":
                                        redisStatsModel.TotalConnectionsReceived = item.Value;
                                        break;

                                    case "total_commands_processed":
                                        redisStatsModel.TotalCommandsProcessed = item.Value;
                                        break;

                                    case "instantaneous_ops_per_sec":
                                        redisStatsModel.InstantaneousOpsPerSec = item.Value;
                                        break;

                                    case "total_net_input_bytes":
                                        redisStatsModel.TotalNetInputBytes = item.Value;
                                        break;

                                    case "total_net_output_bytes":
                                        redisStatsModel.TotalNetOutputBytes = item.Value;
                                        break;

                                    case "instantaneous_input_kbps":
                                        redisStatsModel.InstantaneousInputKbps = item.Value;
                                        break;

                                    case "instantaneous_output_kbps":
                                        redisStatsModel.InstantaneousOutputKbps = item.Value;
                                        break;

                                    case "rejected_connections":
                                        redisStatsModel.RejectedConnections = item.Value;
                                        break;

                                    case "sync_full":
                                        redisStatsModel.SyncFull = item.Value;
                                        break;

                                    case "sync_partial_ok":
                                        redisStatsModel.SyncPartialOk = item.Value;
                                        break;

                                    case "sync_partial_err":
                                        redisStatsModel.SyncPartialErr = item.Value;
                                        break;

                                    case "expired_keys":
                                        redisStatsModel.ExpiredKeys = item.Value;
                                        break;

                                    case "evicted_keys":
                                        redisStatsModel.EvictedKeys = item.Value;
                                        break;

                                    case "keyspace_hits":
                                        redisStatsModel.KeyspaceHits = item.Value;
                                        break;

                                    case "keyspace_misses":
                                        redisStatsModel.KeyspaceMisses = item.Value;
                                        break;

                                    case "pubsub_channels":
                                        redisStatsModel.PubsubChannels = item.Value;
                                        break;

                                    case "pubsub_patterns":
                                        redisStatsModel.PubsubPatterns = item.Value;
                                        break;

                                    case "latest_fork_usec":
                                        redisStatsModel.LatestForkUsec = item.Value;
                                        break;

                                    case "migrate_cached_sockets":
                                        redisStatsModel.MigrateCachedSockets = item.Value;
                                        break;
                                }
                            }
                            break;
                    }
                }


            // Assigns only the five sections filled above; the other section properties of
            // RedisModel are not set by this method and keep whatever RedisModel gives them by
            // default.
            return new RedisModel()
            {
                Name = name,
                Host = host,
                Port = port.ToString(),
                Password = password,
                IsChecked = false,
                RedisServerDetailModel = redisServerDetailModel,
                RedisClientModel = redisClientModel,
                RedisMemoryModel = redisMemoryModel,
                RedisKeyspaceModel = redisKeyspaceModel,
                RedisStatsModel = redisStatsModel
            };
        }

        /// <summary>
        /// Counts keys in database dbNumber matching pattern, which defaults to "*". Like every
        /// forward below, it passes its arguments through unchanged, and the first call for a host
        /// and port creates the cached repository with the given password.
        /// </summary>
        public long TotalKeys(string host, int port, string password, int dbNumber, string pattern = "*")
        {
            return GetRedisRepository(host, port, password).TotalKeys(dbNumber, pattern);
        }

        /// <summary>
        /// Forwards a count for the hash stored at key, filtered by pattern; the result comes
        /// straight from the repository.
        /// </summary>
        public long TotalHKeys(string host, int port, string password, int dbNumber, string key, string pattern)
        {
            return GetRedisRepository(host, port, password).TotalHKeys(dbNumber, key, pattern);
        }

        /// <summary>
        /// Set counterpart of TotalHKeys, taking the same key and pattern.
        /// </summary>
        public long TotalSets(string host, int port, string password, int dbNumber, string key, string pattern)
        {
            return GetRedisRepository(host, port, password).TotalSets(dbNumber, key, pattern);
        }

        /// <summary>
        /// List counterpart of TotalHKeys; the pattern is passed through as is.
        /// </summary>
        public long TotalLists(string host, int port, string password, int dbNumber, string key, string pattern)
        {
            return GetRedisRepository(host, port, password).TotalLists(dbNumber, key, pattern);
        }

        /// <summary>
        /// Sorted-set counterpart of TotalHKeys.
        /// </summary>
        public long TotalZSet(string host, int port, string password, int dbNumber, string key, string pattern)
        {
            return GetRedisRepository(host, port, password).TotalZSet(dbNumber, key, pattern);
        }

        /// <summary>
        /// Always passes the pattern "*" to the repository's PageKeys; filtering by text goes
        /// through SearchPageKeys instead. The caller supplies outKeys and the returned long comes
        /// straight from the repository; cursor and pageSize are passed through unchecked.
        /// </summary>
        public long PageKeys(string host, int port, string password, int dbNumber, long cursor, int pageSize, List<RedisKeyModel> outKeys)
        {
            return GetRedisRepository(host, port, password).PageKeys(dbNumber, cursor, pageSize, outKeys, "*");
        }

        /// <summary>
        /// Returns the repository's TimeToLive result as a string, so the caller receives whatever
        /// text form the repository chooses.
        /// </summary>
        public string GetKeyTTL(string host, int port, string password, int dbNumber, string key)
        {
            return GetRedisRepository(host, port, password).TimeToLive(dbNumber, key);
        }

        /// <summary>
        /// Paging over the entries of the hash at key, with the caller's list, cursor, page size
        /// and pattern passed straight through.
        /// </summary>
        public long PageHKeys(string host, int port, string password, int dbNumber, string key, long cursor, int pageSize, List<RedisHKeyModel> hkeys, string pattern)
        {
            return GetRedisRepository(host, port, password).PageHKeys(dbNumber, key, cursor, pageSize, hkeys, pattern);
        }

        /// <summary>
        /// Existence checks follow; each returns the repository's answer without caching it here,
        /// so every call asks the repository again.
        /// </summary>
        public bool KeyExist(string host, int port, string password, int dbNumber, string key)
        {
            return GetRedisRepository(host, port, password).KeyExist(dbNumber, key);
        }

        /// <summary>
        /// Checks one field within the hash at key.
        /// </summary>
        public bool HKeyExist(string host, int port, string password, int dbNumber, string key, string hkey)
        {
            return GetRedisRepository(host, port, password).HKeyExist(dbNumber, key, hkey);
        }

        /// <summary>
        /// Checks one member within the set at key.
        /// </summary>
        public bool SetItemExist(string host, int port, string password, int dbNumber, string key, string setItem)
        {
            return GetRedisRepository(host, port, password).SetItemExist(dbNumber, key, setItem);
        }

        /// <summary>
        /// Checks one member within the sorted set at key.
        /// </summary>
        public bool ZSetItemExist(string host, int port, string password, int dbNumber, string key, string zsetItem)
        {
            return GetRedisRepository(host, port, password).ZSetItemExist(dbNumber, key, zsetItem);
        }

        /// <summary>
        /// Set counterpart of PageHKeys, with the same argument order after key.
        /// </summary>
        public long PageSets(string host, int port, string password, int dbNumber, string key, long cursor, int pageSize, List<RedisSetModel> sets, string pattern)
        {
            return GetRedisRepository(host, port, password).PageSets(dbNumber, key, cursor, pageSize, sets, pattern);
        }

        /// <summary>
        /// Unlike the other paging forwards, lists take no pattern argument.
        /// </summary>
        public long PageLists(string host, int port, string password, int dbNumber, string key, long cursor, int pageSize, List<RedisListModel> lists)
        {
            return GetRedisRepository(host, port, password).PageLists(dbNumber, key, cursor, pageSize, lists);
        }

        /// <summary>
        /// Sorted-set counterpart of PageHKeys.
        /// </summary>
        public long PageZSet(string host, int port, string password, int dbNumber, string key, long cursor, int pageSize, List<RedisZSetModel> zsets, string pattern)
        {
            return GetRedisRepository(host, port, password).PageZSet(dbNumber, key, cursor, pageSize, zsets, pattern);
        }

        /// <summary>
        /// Returns the repository's RedisStringModel for key unchanged.
        /// </summary>
        public RedisStringModel StringValue(string host, int port, string password, int dbNumber, string key)
        {
            return GetRedisRepository(host, port, password).StringValue(dbNumber, key);
        }

        /// <summary>
        /// Writes value to key through the cached repository; nothing is returned, so failures
        /// surface only as exceptions from the repository.
        /// </summary>
        public void SaveString(string host, int port, string password, int dbNumber, string key, string value)
        {
            GetRedisRepository(host, port, password).SaveString(dbNumber, key, value);
        }

        /// <summary>
        /// Writes value under field hkey of the hash at key.
        /// </summary>
        public void SaveHash(string host, int port, string password, int dbNumber, string key, string hkey, string value)
        {
            GetRedisRepository(host, port, password).SaveHash(dbNumber, key, hkey, value);
        }

        /// <summary>
        /// Replaces oldValue with value in the set at key and returns the repository's bool result
        /// as is.
        /// </summary>
        public bool ModifySetItem(string host, int port, string password, int dbNumber, string key, string oldValue, string value)
        {
            return GetRedisRepository(host, port, password).ModifySetItem(dbNumber, key, oldValue, value);
        }

        /// <summary>
        /// Sorted-set counterpart of ModifySetItem; the score is not an argument here, see
        /// ModifyScore for that.
        /// </summary>
        public bool ModifyZSetItem(string host, int port, string password, int dbNumber, string key, string oldValue, string value)
        {
            return GetRedisRepository(host, port, password).ModifyZSetItem(dbNumber, key, oldValue, value);
        }

        /// <summary>
        /// Lists are addressed by index rather than by old value, so newValue replaces the element
        /// at that position.
        /// </summary>
        public void ModifyListItem(string host, int port, string password, int dbNumber, string key, long index, string newValue)
        {
            GetRedisRepository(host, port, password).ModifyListItem(dbNumber, key, index, newValue);
        }

        /// <summary>
        /// Renames key old to newKey in database dbNumber.
        /// </summary>
        public void RenameKey(string host, int port, string password, int dbNumber, string old, string newKey)
        {
            GetRedisRepository(host, port, password).RenameKey(dbNumber, old, newKey);
        }

        /// <summary>
        /// Renames a field inside the hash at key from old to newHKey.
        /// </summary>
        public void RenameHKey(string host, int port, string password, int dbNumber, string key, string old, string newHKey)
        {
            GetRedisRepository(host, port, password).RenameHKey(dbNumber, key, old, newHKey);
        }

        /// <summary>
        /// Changes only the score of member value in the sorted set at key, to newScore.
        /// </summary>
        public void ModifyScore(string host, int port, string password, int dbNumber, string key, string value, double newScore)
        {
            GetRedisRepository(host, port, password).ModifyScore(dbNumber, key, value, newScore);
        }

        /// <summary>
        /// Deletes key from database dbNumber; the removal calls below act on one element inside a
        /// key instead.
        /// </summary>
        public void DeleteKey(string host, int port, string password, int dbNumber, string key)
        {
            GetRedisRepository(host, port, password).DeleteKey(dbNumber, key);
        }

        /// <summary>
        /// Removes field hkey from the hash at key.
        /// </summary>
        public void DeleteHKey(string host, int port, string password, int dbNumber, string key, string hkey)
        {
            GetRedisRepository(host, port, password).DeleteHKey(dbNumber, key, hkey);
        }

        /// <summary>
        /// Removes member item from the set at key.
        /// </summary>
        public void DeleteSetItem(string host, int port, string password, int dbNumber, string key, string item)
        {
            GetRedisRepository(host, port, password).DeleteSetItem(dbNumber, key, item);
        }

        /// <summary>
        /// Removes member item from the sorted set at key.
        /// </summary>
        public void DeleteZSetItem(string host, int port, string password, int dbNumber, string key, string item)
        {
            GetRedisRepository(host, port, password).DeleteZSetItem(dbNumber, key, item);
        }

        /// <summary>
        /// Lists are addressed by index here, as in ModifyListItem.
        /// </summary>
        public void DeleteListItem(string host, int port, string password, int dbNumber, string key, long index)
        {
            GetRedisRepository(host, port, password).DeleteListItem(dbNumber, key, index);
        }

        /// <summary>
        /// The caller gives only the key; the value written is always the literal text "New Item".
        /// </summary>
        public void AddNewString(string host, int port, string password, int dbNumber, string key)
        {
            GetRedisRepository(host, port, password).AddNewString(dbNumber, key, "New Item");
        }

        /// <summary>
        /// Both hkey and value default to "New Item", so calling with just a key creates a field
        /// named "New Item" holding "New Item".
        /// </summary>
        public void AddNewHash(string host, int port, string password, int dbNumber, string key, string hkey = "New Item", string value = "New Item")
        {
            GetRedisRepository(host, port, password).AddNewHash(dbNumber, key, hkey, value);
        }

        /// <summary>
        /// Adds setItem to the set at key; the caller chooses the member text.
        /// </summary>
        public void AddNewSetItem(string host, int port, string password, int dbNumber, string key, string setItem)
        {
            GetRedisRepository(host, port, password).AddNewSetItem(dbNumber, key, setItem);
        }

        /// <summary>
        /// Adds zsetItem with the given score to the sorted set at key.
        /// </summary>
        public void AddNewZSetItem(string host, int port, string password, int dbNumber, string key, string zsetItem, double score)
        {
            GetRedisRepository(host, port, password).AddNewZSetItem(dbNumber, key, zsetItem, score);
        }

        /// <summary>
        /// left defaults to true and is passed on unchanged, so omitting it asks the repository for
        /// its left-hand variant.
        /// </summary>
        public void AddNewListItem(string host, int port, string password, int dbNumber, string key, string item, bool left = true)
        {
            GetRedisRepository(host, port, password).AddNewListItem(dbNumber, key, item, left);
        }

        /// <summary>
        /// Creates a list at key whose only argument for content is the fixed text "New Item".
        /// </summary>
        public void AddNewList(string host, int port, string password, int dbNumber, string key)
        {
            GetRedisRepository(host, port, password).AddNewList(dbNumber, key, "New Item");
        }

        /// <summary>
        /// Set counterpart of AddNewList, also passing "New Item".
        /// </summary>
        public void AddNewSet(string host, int port, string password, int dbNumber, string key)
        {
            GetRedisRepository(host, port, password).AddNewSet(dbNumber, key, "New Item");
        }

        /// <summary>
        /// Sorted-set counterpart of AddNewList; no score is passed from here.
        /// </summary>
        public void AddNewZSet(string host, int port, string password, int dbNumber, string key)
        {
            GetRedisRepository(host, port, password).AddNewZSet(dbNumber, key, "New Item");
        }

        /// <summary>
        /// Paging variant of PageKeys that passes searchText to the repository instead of the fixed
        /// "*", with the same caller-supplied list and a cursor passed through.
        /// </summary>
        public long SearchPageKeys(string host, int port, string password, int dbNumber, long cursor, int pageSize, List<RedisKeyModel> outKeys, string searchText)
        {
            return GetRedisRepository(host, port, password).SearchPageKeys(dbNumber, cursor, pageSize, outKeys, searchText);
        }
    }
}
