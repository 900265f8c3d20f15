/*
 * Cluster flag as text; a standalone test server gives "0".
 */
namespace Assistant.Models {
    public class RedisClusterModel {
        public string ClusterEnabled { get; set; }
    }
}
