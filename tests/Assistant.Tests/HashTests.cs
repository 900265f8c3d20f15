/*
 * Tests the hash operations of RedisDetailService in database 3. One test fills a hash with 600
 * fields and walks PageHKeys from cursor 0 until it returns -1. It checks that every field comes
 * back once with its value and that glob patterns filter both paging and counting. The other test
 * adds, edits, renames and deletes fields and checks the hash directly.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Models;
using Xunit;

namespace Assistant.Tests
{
    public class HashTests : RedisTest
    {
        /// <summary>
        /// Database 3 keeps this class apart from the other test classes, which use 1, 2, 4 and 6.
        /// </summary>
        public HashTests() : base(3)
        {
        }

        [Fact]
        public void PagesYieldEveryFieldOnceAndFilter()
        {
            // Over the server's listpack size, so that HSCAN answers in several batches.
            for (var i = 0; i < 600; i++)
            {
                Service.AddNewHash(Host, Port, Password, Db, "h", $"f{i}", $"v{i}");
            }

            var fields = AllPages<RedisHKeyModel>((cursor, page) => Service.PageHKeys(Host, Port, Password, Db, "h", cursor, 50, page, "*"), out var pages);

            // More than one page shows that the cursor was followed rather than one call returning
            // everything.
            Assert.True(pages > 1);
            Assert.Equal(600, fields.Select(f => f.Name).Distinct().Count());
            // With both the distinct count and the plain count at 600, no field was lost and none
            // was yielded twice across pages.
            Assert.Equal(600, fields.Count);
            // Each value matches its field, e.g. field f42 holds v42.
            Assert.All(fields, f => Assert.Equal("v" + f.Name.Substring(1), f.Value));
            // An empty pattern counts every field.
            Assert.Equal(600, Service.TotalHKeys(Host, Port, Password, Db, "h", ""));
            // "?" takes exactly one character, so f1? matches f10 to f19, ten fields, and neither
            // f1 nor f100 and up.
            Assert.Equal(10, Service.TotalHKeys(Host, Port, Password, Db, "h", "f1?"));

            var filtered = new List<RedisHKeyModel>();
            // A page size of 1000 over 600 fields lets one call from cursor 0 return all matches;
            // f59? gives f590 to f599.
            Service.PageHKeys(Host, Port, Password, Db, "h", 0, 1000, filtered, "f59?");
            Assert.Equal(Enumerable.Range(590, 10).Select(i => $"f{i}"), filtered.Select(f => f.Name).OrderBy(n => n));
        }

        [Fact]
        public void FieldsAreAddedEditedRenamedAndDeleted()
        {
            // With no field given, AddNewHash adds a field named "New Item", as the check below
            // shows.
            Service.AddNewHash(Host, Port, Password, Db, "h");
            Service.AddNewHash(Host, Port, Password, Db, "h", "a", "1");
            Service.AddNewHash(Host, Port, Password, Db, "h", "b", "2");

            Service.SaveHash(Host, Port, Password, Db, "h", "a", "edited");
            Service.RenameHKey(Host, Port, Password, Db, "h", "a", "renamed");
            Service.DeleteHKey(Host, Port, Password, Db, "h", "b");

            Assert.False(Service.HKeyExist(Host, Port, Password, Db, "h", "a"));
            Assert.False(Service.HKeyExist(Host, Port, Password, Db, "h", "b"));
            Assert.True(Service.HKeyExist(Host, Port, Password, Db, "h", "New Item"));
            // The rename keeps the value saved just before it.
            Assert.Equal("edited", (string)Database.HashGet("h", "renamed"));
            // Two fields remain, New Item and renamed, and a null pattern counts them all, as an
            // empty one does.
            Assert.Equal(2, Service.TotalHKeys(Host, Port, Password, Db, "h", null));
        }
    }
}
