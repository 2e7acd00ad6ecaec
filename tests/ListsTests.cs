/*
 * Checks that AllLists gives each Deal field's codes by exact field name, with an empty list for
 * an unknown or null name. It also checks that ListItemValue items compare by Key alone.
 */
using System.Linq;
using CSharpExample.Lists;
using Xunit;

namespace CSharpExample.Tests
{
    public class ListsTests
    {
        [Fact]
        public void LooksUpEachFieldsCodesAndGivesEmptyListForUnknownName()
        {
            var lists = new AllLists();

            Assert.Equal(new[] { "RUR", "EUR", "PCT", "USD" }, lists["Currency"].Select(i => i.Key));
            Assert.Equal(new[] { "RUR", "EUR", "USD" }, lists["SettlCurrency"].Select(i => i.Key));
            Assert.Equal("Продажа", lists["Type"].Single(i => i.Key == "S").Value);
            Assert.Equal("ЗАО Фондовая биржа ММВБ", lists["ExCode"].Single(i => i.Key == "S").Value);
            Assert.Equal(new[] { "1", "2", "3" }, lists["Settle"].Select(i => i.Key));
            // The lookup is case-sensitive: "currency" does not find "Currency".
            Assert.Empty(lists["currency"]);
            Assert.Empty(lists[null]);

            // Clearing the list a lookup returned does not change what a later lookup gives.
            lists["OnAccount"].Clear();
            Assert.Equal(3, lists["OnAccount"].Count);
        }

        [Fact]
        public void ItemsAreEqualByKey()
        {
            var item = new ListItemValue { Key = "P", Value = "Покупка" };

            // Value takes no part in equality, so different texts under one Key are equal.
            Assert.Equal(item, new ListItemValue { Key = "P", Value = "За свой счет" });
            // The hash agrees with Equals even when Value is null.
            Assert.Equal(item.GetHashCode(), new ListItemValue { Key = "P" }.GetHashCode());
            Assert.NotEqual(item, new ListItemValue { Key = "S", Value = "Покупка" });
            Assert.False(item.Equals(null));
            // Contains uses Equals, so a bare Key finds the "P" entry.
            Assert.Contains(new ListItemValue { Key = "P" }, new AllLists()["Type"]);
        }
    }
}
