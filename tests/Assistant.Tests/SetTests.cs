/*
 * Tests set operations in database 4. The tests page 600 members by cursor with and without a
 * pattern, and count them. They add members, rename a member, which is refused when the new value
 * is already a member, and delete one. Membership checks treat glob characters literally.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Models;
using Xunit;

namespace Assistant.Tests
{
    public class SetTests : RedisTest
    {
        public SetTests() : base(4)
        {
        }

        [Fact]
        public void PagesYieldEveryMemberOnceAndFilter()
        {
            for (var i = 0; i < 600; i++)
            {
                Service.AddNewSetItem(Host, Port, Password, Db, "s", $"m{i}");
            }

            // An empty pattern yields every member.
            var members = AllPages<RedisSetModel>((cursor, page) => Service.PageSets(Host, Port, Password, Db, "s", cursor, 50, page, ""), out var pages);

            Assert.True(pages > 1);
            Assert.Equal(600, members.Select(m => m.Value).Distinct().Count());
            Assert.Equal(600, members.Count);
            Assert.Equal(600, Service.TotalSets(Host, Port, Password, Db, "s", ""));
            // m1? matches m10 to m19 only, ten members.
            Assert.Equal(10, Service.TotalSets(Host, Port, Password, Db, "s", "m1?"));

            var filtered = new List<RedisSetModel>();
            // One call with a page size of 1000 returns all matches; m59? gives m590 to m599.
            Service.PageSets(Host, Port, Password, Db, "s", 0, 1000, filtered, "m59?");
            Assert.Equal(10, filtered.Count);
        }

        [Fact]
        public void MembersAreAddedEditedAndDeleted()
        {
            Service.AddNewSet(Host, Port, Password, Db, "s");
            Service.AddNewSetItem(Host, Port, Password, Db, "s", "a");
            Service.AddNewSetItem(Host, Port, Password, Db, "s", "b");

            // Changing a to b fails and returns false because b is already a member, and a stays.
            Assert.False(Service.ModifySetItem(Host, Port, Password, Db, "s", "a", "b"));
            Assert.True(Service.ModifySetItem(Host, Port, Password, Db, "s", "a", "c"));
            // After the rename the set held "New Item" (added by AddNewSet), b and c; deleting b
            // leaves two.
            Service.DeleteSetItem(Host, Port, Password, Db, "s", "b");

            // Ordinal order puts "New Item" before "c" because uppercase N sorts below lowercase
            // c.
            Assert.Equal(new[] { "New Item", "c" }, Database.SetMembers("s").Select(v => (string)v).OrderBy(v => v, System.StringComparer.Ordinal));
        }

        [Fact]
        public void ExistenceIsExactDespiteGlobCharacters()
        {
            Service.AddNewSetItem(Host, Port, Password, Db, "s", "abc");

            Assert.True(Service.SetItemExist(Host, Port, Password, Db, "s", "abc"));
            // As a pattern "a*" would match abc, but existence is checked for the exact value.
            Assert.False(Service.SetItemExist(Host, Port, Password, Db, "s", "a*"));
            Assert.False(Service.SetItemExist(Host, Port, Password, Db, "s", "ab?"));
        }
    }
}
