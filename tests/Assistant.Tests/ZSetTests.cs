/*
 * Exercises sorted-set operations of the service against Redis on key "z": cursor paging,
 * glob-filtered counts, adding, renaming, re-scoring, deleting and exact existence checks. Results
 * are read back both through the service and directly through Database.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Models;
using Xunit;

namespace Assistant.Tests
{
    public class ZSetTests : RedisTest
    {
        public ZSetTests() : base(5)
        {
        }

        [Fact]
        public void PagesYieldEveryMemberOnceWithItsScoreAndFilter()
        {
            for (var i = 0; i < 600; i++)
            {
                // Member m{i} gets score i, so each score can later be recovered by parsing the
                // digits after "m".
                Service.AddNewZSetItem(Host, Port, Password, Db, "z", $"m{i}", i);
            }

            // Page size 50 over 600 members forces several cursor round trips, and the asserts
            // demand exactly one copy of each member.
            var members = AllPages<RedisZSetModel>((cursor, page) => Service.PageZSet(Host, Port, Password, Db, "z", cursor, 50, page, null), out var pages);

            Assert.True(pages > 1);
            Assert.Equal(600, members.Select(m => m.Value).Distinct().Count());
            Assert.Equal(600, members.Count);
            Assert.All(members, m => Assert.Equal(double.Parse(m.Value.Substring(1)), m.Score));
            Assert.Equal(600, Service.TotalZSet(Host, Port, Password, Db, "z", ""));
            // The pattern m1? matches only m10 through m19, ten members, not m1 or three-digit
            // names.
            Assert.Equal(10, Service.TotalZSet(Host, Port, Password, Db, "z", "m1?"));

            var filtered = new List<RedisZSetModel>();
            Service.PageZSet(Host, Port, Password, Db, "z", 0, 1000, filtered, "m59?");
            Assert.Equal(10, filtered.Count);
        }

        [Fact]
        public void MembersAreAddedEditedAndDeletedKeepingScores()
        {
            Service.AddNewZSet(Host, Port, Password, Db, "z");
            Service.AddNewZSetItem(Host, Port, Password, Db, "z", "a", 5);
            Service.AddNewZSetItem(Host, Port, Password, Db, "z", "b", 7);

            // Renaming a onto the existing b is refused; renaming to the free name c succeeds and
            // keeps a's score 5.
            Assert.False(Service.ModifyZSetItem(Host, Port, Password, Db, "z", "a", "b"));
            Assert.True(Service.ModifyZSetItem(Host, Port, Password, Db, "z", "a", "c"));
            // Re-scoring an absent member adds it with score 2.
            Service.ModifyScore(Host, Port, Password, Db, "z", "New Item", 2);
            Service.DeleteZSetItem(Host, Port, Password, Db, "z", "b");

            var scores = Database.SortedSetRangeByRankWithScores("z").ToDictionary(e => (string)e.Element, e => e.Score);
            Assert.Equal(new Dictionary<string, double> { ["New Item"] = 2, ["c"] = 5 }, scores);
        }

        [Fact]
        public void ExistenceIsExactDespiteGlobCharacters()
        {
            Service.AddNewZSetItem(Host, Port, Password, Db, "z", "abc", 1);
            Service.AddNewZSetItem(Host, Port, Password, Db, "z", "New Item", 2);

            Assert.True(Service.ZSetItemExist(Host, Port, Password, Db, "z", "abc"));
            // Glob characters are taken literally, so a* does not match abc.
            Assert.False(Service.ZSetItemExist(Host, Port, Password, Db, "z", "a*"));
            Assert.True(Service.ModifyZSetItem(Host, Port, Password, Db, "z", "New Item", "ab?"));
            Assert.Equal(2, Database.SortedSetScore("z", "ab?"));
        }
    }
}
