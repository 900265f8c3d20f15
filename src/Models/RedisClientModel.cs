/*
 * Client counts that getRedisModel reads from the server, kept as text.
 */
namespace Assistant.Models {
    public class RedisClientModel {
        public string ConnectedClients { get; set; }
        public string BlockedClients { get; set; }
    }
}
