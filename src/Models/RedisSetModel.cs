/*
 * One set member, as PageSets yields it; it carries no index, since sets keep no order.
 */
namespace Assistant.Models {
    public class RedisSetModel {
        public string Value { get; set; }
    }
}
