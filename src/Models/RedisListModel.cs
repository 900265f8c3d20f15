/*
 * One list element with its zero-based position, as PageLists yields it.
 */
namespace Assistant.Models {
    public class RedisListModel {
        public long Index { get; set; }
        public string Value { get; set; }
    }
}
