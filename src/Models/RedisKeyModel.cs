/*
 * One key and its type label: STR, HASH, LIST, SET or ZSET.
 */
namespace Assistant.Models {
    public class RedisKeyModel {
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
