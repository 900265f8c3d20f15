/*
 * Tests list operations in database 6. Paging works by index: a full page returns the next index
 * as its cursor, and a short page returns -1. The tests also cover counting, adding at the head or
 * tail, editing and deleting by index.
 */
using System.Collections.Generic;
using System.Linq;
using Assistant.Models;
using Xunit;

namespace Assistant.Tests
{
    public class ListTests : RedisTest
    {
        public ListTests() : base(6)
        {
        }

        [Fact]
        public void FullPageGivesTheNextCursorAndShortPageEnds()
        {
            for (var i = 0; i < 5; i++)
            {
                // With false as last argument each item goes to the tail, so the list reads v0 to
                // v4 in order.
                Service.AddNewListItem(Host, Port, Password, Db, "l", $"v{i}", false);
            }

            var first = new List<RedisListModel>();
            // The page from index 0 is full at 3 items, so the cursor returned is 3, the next
            // index.
            Assert.Equal(3, Service.PageLists(Host, Port, Password, Db, "l", 0, 3, first));
            var second = new List<RedisListModel>();
            // From index 3 only v3 and v4 remain, fewer than the page size, so -1 ends paging.
            Assert.Equal(-1, Service.PageLists(Host, Port, Password, Db, "l", 3, 3, second));

            Assert.Equal(new long[] { 0, 1, 2, 3, 4 }, first.Concat(second).Select(i => i.Index));
            Assert.Equal(new[] { "v0", "v1", "v2", "v3", "v4" }, first.Concat(second).Select(i => i.Value));
            Assert.Equal(5, Service.TotalLists(Host, Port, Password, Db, "l", ""));
            Assert.Equal(0, Service.TotalLists(Host, Port, Password, Db, "l", "v*"));
        }

        [Fact]
        public void ItemsAreAddedAtEitherEndEditedAndDeletedByIndex()
        {
            // AddNewList leaves one element in the new list, which becomes index 1 once "head" is
            // pushed in front.
            Service.AddNewList(Host, Port, Password, Db, "l");
            // Without the last argument the item goes to the head.
            Service.AddNewListItem(Host, Port, Password, Db, "l", "head");
            Service.AddNewListItem(Host, Port, Password, Db, "l", "tail", false);
            Service.AddNewListItem(Host, Port, Password, Db, "l", "tail", false);

            Service.ModifyListItem(Host, Port, Password, Db, "l", 1, "edited");
            // The list was head, the element from AddNewList, tail, tail; editing index 1 and
            // deleting index 2 leaves head, edited, tail.
            Service.DeleteListItem(Host, Port, Password, Db, "l", 2);

            Assert.Equal(new[] { "head", "edited", "tail" }, Database.ListRange("l").Select(v => (string)v));
        }
    }
}
