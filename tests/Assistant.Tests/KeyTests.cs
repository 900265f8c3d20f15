/*
 * Tests key-level operations in database 2. The tests cover paging and counting keys with their
 * type labels, pattern search, TTL text and string values. They also check the label of each new
 * key kind, renaming and deleting, and that a key recreated with another type is listed with its
 * new type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assistant.Models;
using Xunit;

namespace Assistant.Tests
{
    public class KeyTests : RedisTest
    {
        public KeyTests() : base(2)
        {
        }

        [Fact]
        public void PagesYieldEveryKeyOnceWithItsType()
        {
            for (var i = 0; i < 40; i++)
            {
                Service.AddNewString(Host, Port, Password, Db, $"s{i}");
                Service.AddNewHash(Host, Port, Password, Db, $"h{i}");
            }

            // A page size of 10 over 80 keys forces several calls.
            var keys = AllPages<RedisKeyModel>((cursor, page) => Service.PageKeys(Host, Port, Password, Db, cursor, 10, page), out var pages);

            Assert.True(pages > 1);
            Assert.Equal(80, keys.Select(k => k.Name).Distinct().Count());
            Assert.Equal(80, keys.Count);
            // Keys named s… were made as strings and show STR; those named h… show HASH.
            Assert.All(keys, k => Assert.Equal(k.Name.StartsWith("s") ? "STR" : "HASH", k.Type));
            Assert.Equal(80, Service.TotalKeys(Host, Port, Password, Db));
        }

        [Fact]
        public void SearchFindsKeysByPattern()
        {
            foreach (var name in new[] { "user:1", "user:2", "order:1" })
            {
                Service.AddNewString(Host, Port, Password, Db, name);
            }

            var keys = new List<RedisKeyModel>();
            // One call with page size 10 covers all three keys, so the cursor comes back as -1,
            // meaning the search is done.
            var cursor = Service.SearchPageKeys(Host, Port, Password, Db, 0, 10, keys, "user:*");

            Assert.Equal(-1, cursor);
            Assert.Equal(new[] { "user:1", "user:2" }, keys.Select(k => k.Name).OrderBy(n => n));
            // With a pattern, TotalKeys counts only matching keys: user:1 and user:2, not order:1.
            Assert.Equal(2, Service.TotalKeys(Host, Port, Password, Db, "user:*"));
        }

        [Fact]
        public void TimeToLiveShowsTheLargestUnitOrMinusOne()
        {
            Service.AddNewString(Host, Port, Password, Db, "k");
            // A key with no expiry gives "-1".
            Assert.Equal("-1", Service.GetKeyTTL(Host, Port, Password, Db, "k"));

            Database.KeyExpire("k", TimeSpan.FromSeconds(150));
            // 150 seconds shows as "2m": the largest whole unit, with the remaining 30 seconds
            // dropped.
            Assert.Equal("2m", Service.GetKeyTTL(Host, Port, Password, Db, "k"));
        }

        [Fact]
        public void StringIsReadAndSaved()
        {
            Service.AddNewString(Host, Port, Password, Db, "k");
            // AddNewString gives a new key the value "New Item".
            Assert.Equal("New Item", Service.StringValue(Host, Port, Password, Db, "k").Value);

            Service.SaveString(Host, Port, Password, Db, "k", "changed");
            Assert.Equal("changed", Service.StringValue(Host, Port, Password, Db, "k").Value);
        }

        [Fact]
        public void NewKeysGetTheirTypes()
        {
            Service.AddNewString(Host, Port, Password, Db, "str");
            Service.AddNewHash(Host, Port, Password, Db, "hash");
            Service.AddNewList(Host, Port, Password, Db, "list");
            Service.AddNewSet(Host, Port, Password, Db, "set");
            Service.AddNewZSet(Host, Port, Password, Db, "zset");

            // AllKeys pages through the whole database ten keys at a time.
            var types = AllKeys().ToDictionary(k => k.Name, k => k.Type);

            Assert.Equal(new Dictionary<string, string>
            {
                ["str"] = "STR", ["hash"] = "HASH", ["list"] = "LIST", ["set"] = "SET", ["zset"] = "ZSET"
            }, types);
        }

        [Fact]
        public void RenamedAndDeletedKeysAreGone()
        {
            Service.AddNewString(Host, Port, Password, Db, "old");
            Service.AddNewString(Host, Port, Password, Db, "gone");

            Service.RenameKey(Host, Port, Password, Db, "old", "new");
            Service.DeleteKey(Host, Port, Password, Db, "gone");

            Assert.False(Service.KeyExist(Host, Port, Password, Db, "old"));
            Assert.False(Service.KeyExist(Host, Port, Password, Db, "gone"));
            Assert.True(Service.KeyExist(Host, Port, Password, Db, "new"));
            // The renamed key keeps its value.
            Assert.Equal("New Item", Service.StringValue(Host, Port, Password, Db, "new").Value);
        }

        [Fact]
        public void RecreatedKeyShowsItsNewType()
        {
            Service.AddNewHash(Host, Port, Password, Db, "deleted");
            Service.AddNewHash(Host, Port, Password, Db, "renamed");
            // Listing once before the changes means the later listing must not carry over the HASH
            // type seen here.
            AllKeys();

            Service.DeleteKey(Host, Port, Password, Db, "deleted");
            Service.RenameKey(Host, Port, Password, Db, "renamed", "other");
            Service.AddNewString(Host, Port, Password, Db, "deleted");
            Service.AddNewList(Host, Port, Password, Db, "renamed");

            var types = AllKeys().ToDictionary(k => k.Name, k => k.Type);

            Assert.Equal("STR", types["deleted"]);
            Assert.Equal("LIST", types["renamed"]);
            // A rename keeps the type, so "other" is still a hash.
            Assert.Equal("HASH", types["other"]);
        }
    }
}
