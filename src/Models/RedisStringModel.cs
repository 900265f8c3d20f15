/*
 * A string key's value, as StringValue returns it.
 */
namespace Assistant.Models {
    public class RedisStringModel {
        public string Value { get; set; }
    }
}
