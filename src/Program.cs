using System;
using System.Net;
using System.Windows.Forms;

namespace CSharpExample
{
    static class Program
    {
        /// <summary>
        /// Opens the dialog for one sample deal; the deal server's URL is the first argument.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            var deal = new Deal
            {
                ExCode = "M", Type = "P", InName = "P", OnAccount = "A",
                Currency = "RUR", SettlCurrency = "RUR", Block = "0", Settle = "1"
            };
            Application.Run(new DealProcessingForm(deal, args[0], new CookieContainer()));
        }
    }
}
