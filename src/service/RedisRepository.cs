/*
 * Wraps one StackExchange.Redis connection, opened in the constructor, and offers the browse and
 * edit operations of a Redis client over it. Each call names its own database number, while the
 * stored host and port pick the server for INFO and key scans. Paging methods append to a
 * caller-supplied list and return the cursor for the next call, or -1 when nothing is left.
 * PageKeys remembers each key's type in a cache keyed by name, and DeleteKey and RenameKey drop
 * names from it. Close ends the connection that every method shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StackExchange.Redis;
using Assistant.Models;
using System.Text.Json;
using Assistant.Utils;

namespace Assistant.service {
    public class RedisRepository {
        /// <summary>
        /// Host and port are kept so that GetServer can address the same endpoint that the
        /// connection options name.
        /// </summary>
        private string _host = null;
        private int _port = 0;
        private string _password = null;

        private ConnectionMultiplexer _redis;
        /// <summary>
        /// Holds the TYPE result for each key name between PageKeys calls, so a key already seen
        /// costs no extra round trip.
        /// </summary>
        private Dictionary<string, RedisType> _keyType = new Dictionary<string, RedisType>();

        public RedisRepository(string host, int port, string password, int databaseNumber = 0) {
            this._host = host;
            this._port = port;
            this._password = password;
            // The endpoint is written as "host:port", and a null or empty password becomes null,
            // so no password is set.
            var option = ConfigurationOptions.Parse($"{host}:{port}");
            option.Password = string.IsNullOrEmpty(password) ? null : password;
            option.AllowAdmin = true;
            option.Ssl = false;
            // SyncTimeout is in milliseconds, so synchronous commands wait up to 10 seconds.
            option.SyncTimeout = 10000;
            option.DefaultDatabase = databaseNumber;
            // Connect blocks while connecting, so construction fails at this point when the server
            // cannot be reached.
            _redis = ConnectionMultiplexer.Connect(option);

        }

        public void Close() {
            _redis.Close();
        }

        /// <summary>
        /// Runs INFO on the configured server; the reply comes back grouped by section name, and
        /// each group holds that section's field/value pairs.
        /// </summary>
        public IGrouping<string, KeyValuePair<string, string>>[] ServerInfo(String section = null) {
            var server = this._redis.GetServer(this._host, this._port);
            IGrouping<string, KeyValuePair<string, string>>[] infos = null;
            // A null or empty section asks for every section.
            if (!string.IsNullOrEmpty(section)) {
                infos = server.Info(section, CommandFlags.None);
            } else {
                infos = server.Info();
            }
            return infos;
        }

        public long TotalKeys(int dbNumber, string pattern = "*") {
            // Enumerates every matching key from the server in batches of 250 and counts them on
            // the client, so the cost grows with the number of keys.
            return this._redis.GetServer(this._host, this._port).Keys(dbNumber, pattern, 250, CommandFlags.None).Count();
        }

        public long TotalHKeys(int dbNumber, string key, string pattern) {
            var db = this._redis.GetDatabase(dbNumber);
            // Without a pattern, HLEN gives the field count directly; with one, HSCAN walks the
            // whole hash in batches of 250 and counts the matching fields.
            if (string.IsNullOrEmpty(pattern)) {
                return db.HashLength(key);
            } else {
                return db.HashScan(key, pattern, 250).Count();
            }
        }

        public long TotalSets(int dbNumber, string key, string pattern) {
            var db = this._redis.GetDatabase(dbNumber);
            // Same split as TotalHKeys: SCARD when there is no pattern, otherwise a full SSCAN
            // count.
            if (string.IsNullOrEmpty(pattern)) {
                return db.SetLength(key);
            } else {
                return db.SetScan(key, pattern, 250).Count();
            }
        }

        public long TotalLists(int dbNumber, string key, string pattern) {
            var db = this._redis.GetDatabase(dbNumber);
            // Lists have no scan command, so any pattern yields 0 rather than a filtered count.
            if (string.IsNullOrEmpty(pattern)) {
                return db.ListLength(key);
            } else {
                return 0;
            }
        }

        public long TotalZSet(int dbNumber, string key, string pattern) {
            var db = this._redis.GetDatabase(dbNumber);
            // ZCARD when there is no pattern, otherwise a full ZSCAN count of the matching
            // members.
            if (string.IsNullOrEmpty(pattern)) {
                return db.SortedSetLength(key);
            } else {
                return db.SortedSetScan(key, pattern, 250).Count();
            }
        }

        public string TimeToLive(int dbNumber, string key) {
            IDatabase db = this._redis.GetDatabase(dbNumber);
            // KeyTimeToLive is null when the key has no expiry or does not exist, and both cases
            // give "-1".
            var res = db.KeyTimeToLive(key);
            if (res != null) {
                // The smallest unit whose limit the TTL stays under is chosen, and the value is
                // rounded to the nearest whole number with ties to even: 45 s gives "45s", 90 s is
                // 1.5 minutes and gives "2m", 150 s is 2.5 minutes and also gives "2m", and 7200 s
                // gives "2h".
                var total = res.Value.TotalSeconds;
                if (total < 60) {
                    return $"{Convert.ToInt32(total)}s";
                }
                if (total < 60 * 60) {
                    return $"{Convert.ToInt32((Decimal)res.Value.TotalMinutes)}m";
                }
                if (total < 60 * 60 * 24) {
                    return $"{Convert.ToInt32((Decimal)res.Value.TotalHours)}h";
                }
                return $"{Convert.ToInt32((Decimal)res.Value.TotalDays)}d";
            } else {
                return "-1";
            }
        }

        /// <summary>
        /// Reads hash fields with HSCAN from the given cursor and appends them to hkeys without
        /// clearing it. The library fetches server batches as the loop asks for them; when its
        /// reported cursor changes, a new batch has begun and that cursor becomes the resume point.
        /// If hkeys already holds pageSize entries at that moment, the loop stops and returns that
        /// cursor, so the next call restarts at that batch and nothing is skipped. Whole batches
        /// are added, so hkeys can end up larger than pageSize.
        /// </summary>
        public long PageHKeys(int dbNumber, string key, long cursor, int pageSize, List<RedisHKeyModel> hkeys, string pattern = "*") {
            IDatabase db = this._redis.GetDatabase(dbNumber);
            var items = db.HashScan(key, pattern, pageSize, cursor);
            long nextCursor = -1;
            var end = false;
            var res = items as IScanningCursor;
            foreach (var item in items) {
                if (cursor != res.Cursor) {
                    cursor = nextCursor = res.Cursor;
                    // With pageSize 10 and batches of 6, 7 and 5: at the second batch the list
                    // holds 6, so adding goes on to 13; at the third batch 13 is at least 10, so
                    // the call returns the third batch's cursor.
                    if (hkeys.Count >= pageSize) {
                        end = true;
                        break;
                    }
                }
                hkeys.Add(new RedisHKeyModel() {
                    Name = item.Name,
                    Value = item.Value
                });
            }
            // Reaching the end of the enumeration means the scan finished, so -1 tells the caller
            // that no further page exists.
            if (!end) {
                return -1;
            }
            return nextCursor;
        }

        public bool KeyExist(int dbNumber, string key) {
            return this._redis.GetDatabase(dbNumber).KeyExists(key);
        }

        public bool HKeyExist(int dbNumber, string key, string hkey) {
            return this._redis.GetDatabase(dbNumber).HashExists(key, hkey);
        }

        public bool SetItemExist(int dbNumber, string key, string setItem) {
            // SISMEMBER tests the exact member, so glob characters in it match nothing else.
            if (this._redis.GetDatabase(dbNumber).SetContains(key, setItem)) {
                return true;
            }
            return false;
        }

        public bool ZSetItemExist(int dbNumber, string key, string zsetItem) {
            // The exact member is present when it has a score.
            if (this._redis.GetDatabase(dbNumber).SortedSetScore(key, zsetItem) != null) {
                return true;
            }
            return false;
        }

        public long PageSets(int dbNumber, string key, long cursor, int pageSize, List<RedisSetModel> sets, string pattern = "*") {
            // An empty pattern is widened to "*" so that every member is scanned.
            if (string.IsNullOrEmpty(pattern)) {
                pattern = "*";
            }
            IDatabase db = this._redis.GetDatabase(dbNumber);
            // Pages by batch boundary in the same way as PageHKeys.
            var items = db.SetScan(key, pattern, pageSize, cursor);
            long nextCursor = -1;
            var end = false;
            var res = items as IScanningCursor;
            foreach (var item in items) {
                if (cursor != res.Cursor) {
                    cursor = nextCursor = res.Cursor;
                    if (sets.Count >= pageSize) {
                        end = true;
                        break;
                    }
                }
                sets.Add(new RedisSetModel() {
                    Value = item.ToString()
                });
            }
            if (!end) {
                return -1;
            }
            return nextCursor;
        }

        public long PageLists(int dbNumber, string key, long cursor, int pageSize, List<RedisListModel> lists) {
            IDatabase db = this._redis.GetDatabase(dbNumber);
            // LRANGE bounds are inclusive indexes, so cursor 0 with pageSize 50 reads indexes 0 to
            // 49; here the cursor is a plain list index.
            var items = db.ListRange(key, cursor, cursor + pageSize - 1);
            for (int i = 0; i < items.Length; i++) {
                // Index records the absolute position, which ModifyListItem and DeleteListItem
                // take as their index.
                lists.Add(new RedisListModel() {
                    Index = cursor + i,
                    Value = items[i].ToString()
                });
            }
            // A full page means more may follow, so the next index is returned, while a short page
            // ends with -1. When the length is an exact multiple of pageSize, one more call
            // returns no items and then -1.
            if (items.Length == pageSize) {
                return cursor + pageSize;
            }
            return -1;
        }

        public long PageZSet(int dbNumber, string key, long cursor, int pageSize, List<RedisZSetModel> zsets, string pattern = "*") {
            if (string.IsNullOrEmpty(pattern)) {
                pattern = "*";
            }
            IDatabase db = this._redis.GetDatabase(dbNumber);
            // Paged like PageHKeys; each entry keeps its score next to the member text.
            var items = db.SortedSetScan(key, pattern, pageSize, cursor);
            long nextCursor = -1;
            var end = false;
            var res = items as IScanningCursor;
            foreach (var item in items) {
                if (cursor != res.Cursor) {
                    cursor = nextCursor = res.Cursor;
                    if (zsets.Count >= pageSize) {
                        end = true;
                        break;
                    }
                }
                zsets.Add(new RedisZSetModel() {
                    Score = item.Score,
                    Value = item.Element.ToString()
                });
            }
            if (!end) {
                return -1;
            }
            return nextCursor;
        }

        public RedisStringModel StringValue(int dbNumber, string key) {
            var value = this._redis.GetDatabase(dbNumber).StringGet(key);
            return new RedisStringModel() {
                Value = value.ToString()
            };
        }

        /// <summary>
        /// Walks the keyspace with the server's key scan from cursor, pages by batch boundary as
        /// PageHKeys does, and labels each key with its type.
        /// </summary>
        public long PageKeys(int dbNumber, long cursor, int pageSize, List<RedisKeyModel> outKeys, string searchKey = "*") {
            var server = this._redis.GetServer(_host, _port);
            var database = this._redis.GetDatabase(dbNumber);
            // searchKey is a glob pattern passed straight to the scan.
            var keys = server.Keys(dbNumber, searchKey, pageSize, cursor);
            long nextCursor = -1;
            var end = false;
            var res = keys as IScanningCursor;
            foreach (var key in keys) {
                if (cursor != res.Cursor) {
                    cursor = nextCursor = res.Cursor;
                    if (outKeys.Count >= pageSize) {
                        end = true;
                        break;
                    }
                }
                var keyName = (string)key;
                if (!this._keyType.ContainsKey(keyName)) {
                    // Keeps the type cache at about 1000 names by evicting whichever entry
                    // enumerates first. A name keeps its cached type until it is evicted, or
                    // until DeleteKey or RenameKey forgets it.
                    if (this._keyType.Count > 1000) {
                        this._keyType.Remove(_keyType.First().Key);
                    }
                    this._keyType.Add(keyName, database.KeyType(key));
                }
                // Each type maps to a short label; any other type, including None for a key
                // removed between the scan and TYPE, becomes "UNK".
                switch (this._keyType[keyName]) {
                    case RedisType.Hash:
                        outKeys.Add(new RedisKeyModel() {
                            Name = key.ToString(),
                            Type = "HASH"
                        });
                        break;
                    case RedisType.List:
                        outKeys.Add(new RedisKeyModel() {
                            Name = key.ToString(),
                            Type = "LIST"
                        });
                        break;
                    case RedisType.Set:
                        outKeys.Add(new RedisKeyModel() {
                            Name = key.ToString(),
                            Type = "SET"
                        });
                        break;
                    case RedisType.String:
                        outKeys.Add(new RedisKeyModel() {
                            Name = key.ToString(),
                            Type = "STR"
                        });
                        break;
                    case RedisType.SortedSet:
                        outKeys.Add(new RedisKeyModel() {
                            Name = key.ToString(),
                            Type = "ZSET"
                        });
                        break;
                    default:
                        outKeys.Add(new RedisKeyModel() {
                            Name = key.ToString(),
                            Type = "UNK"
                        });
                        break;
                }
            }
            if (!end) {
                return -1;
            }
            return nextCursor;
        }

        public void SaveString(int dbNumber, string key, string value) {
            // SET replaces any existing value, whatever type the key held before.
            this._redis.GetDatabase(dbNumber).StringSet(key, value);
        }

        public void SaveHash(int dbNumber, string key, string hkey, string value) {
            this._redis.GetDatabase(dbNumber).HashSet(key, hkey, value);
        }

        public bool ModifySetItem(int dbNumber, string key, string oldValue, string value) {
            var db = this._redis.GetDatabase(dbNumber);
            // Returns false and changes nothing when the new value is already a member, which
            // includes renaming a member to itself. Otherwise it removes the old member and then
            // adds the new one as two separate commands.
            if (db.SetContains(key, value)) {
                return false;
            } else {
                db.SetRemove(key, oldValue);
                db.SetAdd(key, value);
                return true;
            }
        }

        public bool ModifyZSetItem(int dbNumber, string key, string oldValue, string value) {
            var db = this._redis.GetDatabase(dbNumber);
            // Refuses when the new value is already a member, and an empty value skips the check.
            // The old score carries over, or 0 if the old member has no score.
            if (!string.IsNullOrEmpty(value) && db.SortedSetScore(key, value) != null) {
                return false;
            } else {
                var score = db.SortedSetScore(key, oldValue);
                db.SortedSetRemove(key, oldValue);
                db.SortedSetAdd(key, value, score.GetValueOrDefault());
                return true;
            }
        }

        public void ModifyListItem(int dbNumber, string key, long index, String newValue) {
            // LSET replaces the element at index, and negative indexes count from the tail; an
            // index outside the list makes the server return an error.
            this._redis.GetDatabase(dbNumber).ListSetByIndex(key, index, newValue);
        }

        public void RenameKey(int dbNumber, string old, string newKey) {
            // RENAME replaces any existing key named newKey. Only the old name leaves the type
            // cache, and the new name is typed when PageKeys next meets it.
            this._redis.GetDatabase(dbNumber).KeyRename(old, newKey);
            this._keyType.Remove(old);
        }

        public void RenameHKey(int dbNumber, string key, string old, string newHKey) {
            var db = this._redis.GetDatabase(dbNumber);
            // The value is read before the field is deleted, because deleting first would lose it;
            // the three commands run separately.
            var hvalue = db.HashGet(key, old);
            db.HashDelete(key, old);
            db.HashSet(key, newHKey, hvalue);
        }

        public void ModifyScore(int dbNumber, string key, string value, double newScore) {
            // ZADD changes the score of an existing member and adds the member if it is absent.
            this._redis.GetDatabase(dbNumber).SortedSetAdd(key, value, newScore);
        }

        public void DeleteKey(int dbNumber, string key) {
            // The name also leaves the type cache, so a later key with this name gets a fresh TYPE
            // lookup.
            this._redis.GetDatabase(dbNumber).KeyDelete(key);
            this._keyType.Remove(key);
        }

        public void DeleteHKey(int dbNumber, string key, string hkey) {
            this._redis.GetDatabase(dbNumber).HashDelete(key, hkey);
        }

        public void DeleteSetItem(int dbNumber, string key, string item) {
            this._redis.GetDatabase(dbNumber).SetRemove(key, item);
        }

        public void DeleteZSetItem(int dbNumber, string key, string item) {
            this._redis.GetDatabase(dbNumber).SortedSetRemove(key, item);
        }

        public void DeleteListItem(int dbNumber, string key, long index) {
            var db = this._redis.GetDatabase(dbNumber);
            // Redis lists cannot remove by index, so the element at index is overwritten with a
            // fixed marker value and then every element equal to that marker is removed.
            var marker = new RedisValue("--+--deleted.item@mail.example--+--");
            db.ListSetByIndex(key, index, marker);
            db.ListRemove(key, marker);
        }

        public void AddNewString(int dbNumber, string key, string value = "New Item") {
            this._redis.GetDatabase(dbNumber).StringSet(key, value);
        }

        public void AddNewHash(int dbNumber, string key, string hkey = "New Item", string value = "New Item") {
            this._redis.GetDatabase(dbNumber).HashSet(key, hkey, value);
        }

        public void AddNewSetItem(int dbNumber, string key, string setItem) {
            this._redis.GetDatabase(dbNumber).SetAdd(key, setItem);
        }

        public void AddNewZSetItem(int dbNumber, string key, string setItem, double score) {
            this._redis.GetDatabase(dbNumber).SortedSetAdd(key, setItem, score);
        }

        /// <summary>
        /// When left is true the item is pushed onto the head, otherwise onto the tail; either push
        /// creates the list if the key is absent.
        /// </summary>
        public void AddNewListItem(int dbNumber, string key, string item, bool left = true) {
            var db = this._redis.GetDatabase(dbNumber);
            if (left)
                db.ListLeftPush(key, item);
            else
                db.ListRightPush(key, item);
        }

        /// <summary>
        /// A list exists only while it holds an element, so creating one pushes a first value.
        /// </summary>
        public void AddNewList(int dbNumber, string key, string value = "New Item") {
            this._redis.GetDatabase(dbNumber).ListLeftPush(key, value);
        }

        public void AddNewSet(int dbNumber, string key, string value = "New Item") {
            this._redis.GetDatabase(dbNumber).SetAdd(key, value);
        }

        /// <summary>
        /// The first member gets score 0.
        /// </summary>
        public void AddNewZSet(int dbNumber, string key, string value = "New Item") {
            this._redis.GetDatabase(dbNumber).SortedSetAdd(key, value, 0);
        }

        public long SearchPageKeys(int dbNumber, long cursor, int pageSize, List<RedisKeyModel> outKeys, string searchText) {
            // A search is the same key scan with the text used as the glob pattern, so text
            // without wildcards matches only a key with exactly that name.
            return PageKeys(dbNumber, cursor, pageSize, outKeys, searchText);
        }
    }
}
