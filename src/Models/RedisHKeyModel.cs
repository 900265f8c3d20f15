/*
 * One hash field and its value, as PageHKeys yields it.
 */
namespace Assistant.Models {
    public class RedisHKeyModel {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
