/*
 * Identity and build facts of the server as text. A full read fills RedisVersion, and TCPPort
 * holds the port as text, e.g. "6379". The monitor model also fills Os and UptimeInDays. A model
 * made without server info leaves RedisVersion null.
 */
namespace Assistant.Models {
    public class RedisServerDetailModel {
        public string RedisVersion { get; set; }
        public string RedisGitSHA1 { get; set; }
        public string RedisBuildId { get; set; }
        public string RedisMode { get; set; }
        public string Os { get; set; }
        public string ArchBits { get; set; }
        public string MultiplexingApi { get; set; }
        public string ProcessId { get; set; }
        public string RunId { get; set; }
        public string TCPPort { get; set; }
        public string UptimeInSeconds { get; set; }
        public string UptimeInDays { get; set; }
        public string Executable { get; set; }
        public string ConfigFile { get; set; }
    }
}
