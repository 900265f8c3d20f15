/*
 * One sorted-set member with its score as a double.
 */
namespace Assistant.Models {
    public class RedisZSetModel {
        public double Score { get; set; }
        public string Value { get; set; }
    }
}
