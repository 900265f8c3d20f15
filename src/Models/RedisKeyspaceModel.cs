/*
 * Keyspace text for each of databases 0 to 15, as the server reports it, e.g. "keys=2,expires=1,…"
 * for a database holding two keys of which one expires. A model built without server info leaves
 * these properties null.
 */
namespace Assistant.Models {
    public class RedisKeyspaceModel {
        public string Db0 { get; set; }
        public string Db1 { get; set; }
        public string Db2 { get; set; }
        public string Db3 { get; set; }
        public string Db4 { get; set; }
        public string Db5 { get; set; }
        public string Db6 { get; set; }
        public string Db7 { get; set; }
        public string Db8 { get; set; }
        public string Db9 { get; set; }
        public string Db10 { get; set; }
        public string Db11 { get; set; }
        public string Db12 { get; set; }
        public string Db13 { get; set; }
        public string Db14 { get; set; }
        public string Db15 { get; set; }
    }
}
