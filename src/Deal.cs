using System.Collections.Generic;

namespace CSharpExample
{
    /// <summary>
    /// One deal; each field holds a code of the AllLists list of the same name.
    /// </summary>
    public class Deal
    {
        public string ExCode { get; set; }

        public string Type { get; set; }

        public string InName { get; set; }

        public string OnAccount { get; set; }

        public string Currency { get; set; }

        public string SettlCurrency { get; set; }

        public string Block { get; set; }

        public string Settle { get; set; }

        /// <summary>
        /// Body of a POST request; with replace the deals take the place of those the sender
        /// reported before, otherwise they are added to them.
        /// </summary>
        public static object GetPostRequest(IEnumerable<Deal> deals, bool replace)
        {
            return new { Deals = deals, Replace = replace };
        }

        /// <summary>
        /// Body of a DELETE request that withdraws the deals for the given reason.
        /// </summary>
        public static object GetDeleteRequest(IEnumerable<Deal> deals, string reason)
        {
            return new { Deals = deals, Reason = reason };
        }
    }
}
