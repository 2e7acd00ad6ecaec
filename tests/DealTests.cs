/*
 * Checks that the POST and DELETE request bodies built by Deal serialize with JavaScriptSerializer
 * to exact JSON strings. Sample and SampleJson are shared with FormTests, which opens its dialogs
 * on the same deal and expects the same JSON in the form's text boxes.
 */
using System.Web.Script.Serialization;
using Xunit;

namespace CSharpExample.Tests
{
    public class DealTests
    {
        /// <summary>
        /// The deal that Program.Main opens the dialog for, and its JSON.
        /// </summary>
        internal static Deal Sample()
        {
            return new Deal { ExCode = "M", Type = "P", InName = "P", OnAccount = "A",
                Currency = "RUR", SettlCurrency = "RUR", Block = "0", Settle = "1" };
        }

        /// <summary>
        /// The field order must match the order in which the serializer writes Deal's properties,
        /// because every assertion compares whole strings.
        /// </summary>
        internal const string SampleJson = "{\"ExCode\":\"M\",\"Type\":\"P\",\"InName\":\"P\",\"OnAccount\":\"A\","
            + "\"Currency\":\"RUR\",\"SettlCurrency\":\"RUR\",\"Block\":\"0\",\"Settle\":\"1\"}";

        private static readonly Deal[] Deals =
        {
            Sample(),
            new Deal { ExCode = "S", Type = "S", InName = "A", OnAccount = "T",
                Currency = "PCT", SettlCurrency = "USD", Block = "1", Settle = "3" }
        };

        /// <summary>
        /// The array form of Deals, with the sample first as in the array above.
        /// </summary>
        private const string DealsJson = "[" + SampleJson + ",{\"ExCode\":\"S\",\"Type\":\"S\",\"InName\":\"A\",\"OnAccount\":\"T\","
            + "\"Currency\":\"PCT\",\"SettlCurrency\":\"USD\",\"Block\":\"1\",\"Settle\":\"3\"}]";

        [Fact]
        public void RequestsCarryEveryFieldOfEachDealWithTheFlagOrReason()
        {
            var serializer = new JavaScriptSerializer();

            // The anonymous objects serialize Deals before Replace or Reason, so a false flag
            // appears as a bare false and the reason as a plain string.
            Assert.Equal("{\"Deals\":" + DealsJson + ",\"Replace\":false}",
                serializer.Serialize(Deal.GetPostRequest(Deals, false)));
            Assert.Equal("{\"Deals\":" + DealsJson + ",\"Reason\":\"Ошибка ввода\"}",
                serializer.Serialize(Deal.GetDeleteRequest(Deals, "Ошибка ввода")));
        }
    }
}
