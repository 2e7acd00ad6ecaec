using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSharpExample.Tests
{
    /// <summary>
    /// Drives the dialog as a user does, against the stand-in deal server on a free loopback port.
    /// </summary>
    public class FormTests
    {
        /// <summary>
        /// Lazy starts the server only on the first read of Url.Value, and only once for all tests.
        /// Binding the probe to port 0 lets the system pick a port that is free at that moment.
        /// </summary>
        private static readonly Lazy<string> Url = new Lazy<string>(() =>
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            var url = "http://127.0.0.1:" + port + "/";
            // IsBackground lets the test process exit although DealServer.Main loops forever.
            new Thread(() => Stubs.DealServer.Main(new[] { url })) { IsBackground = true }.Start();
            // Waits, five seconds at most, until the stand-in accepts connections.
            for (var tries = 0; tries < 50; tries++)
            {
                try
                {
                    // A refused connection throws SocketException. After 50 tries the url is
                    // returned anyway, and the tests then fail when they send.
                    new TcpClient("127.0.0.1", port).Close();
                    break;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return url;
        });

        private static DealProcessingForm NewForm()
        {
            var form = new DealProcessingForm(DealTests.Sample(), Url.Value, new CookieContainer());
            form.Show();
            return form;
        }

        /// <summary>
        /// Looks the name up among the form's direct children. A missing name, or a control that is
        /// neither a RadioButton nor a Button, gives null, and both calls then do nothing.
        /// </summary>
        private static void Click(Form form, string name)
        {
            (form.Controls[name] as RadioButton)?.PerformClick();
            (form.Controls[name] as Button)?.PerformClick();
        }

        [Fact]
        public void StartOpensDialogThatSendsToUrlFromFirstArgument()
        {
            string reply = null;
            EventHandler idle = null;
            // Idle fires once Application.Run inside Program.Main is pumping messages. The handler
            // unsubscribes first so it runs only once. Closing the form in finally ends
            // Application.Run even if a click throws; otherwise Invoke would never return.
            idle = (s, e) =>
            {
                Application.Idle -= idle;
                var form = Application.OpenForms[0];
                try
                {
                    Click(form, "rbPost");
                    Click(form, "btnPostJson");
                    reply = form.Controls["textBox2"].Text;
                }
                finally
                {
                    form.Close();
                }
            };
            Application.Idle += idle;

            // Calls Program.Main with the server's url as args[0]. Main's own CookieContainer
            // gives a fresh session, so Stored is 1.
            typeof(Deal).Assembly.EntryPoint.Invoke(null, new object[] { new[] { Url.Value } });

            Assert.Equal("{\"Received\":1,\"Stored\":1}", reply);
        }

        [Fact]
        public void PostRadioFormsPostRequest()
        {
            using (var form = NewForm())
            {
                Click(form, "rbPost");

                // Picking the POST radio alone fills textBox1 with the body for the one deal, with
                // Replace true.
                Assert.Equal("{\"Deals\":[" + DealTests.SampleJson + "],\"Replace\":true}",
                    form.Controls["textBox1"].Text);
            }
        }

        [Fact]
        public void DeleteRadioReplacesTextWithDeleteRequest()
        {
            using (var form = NewForm())
            {
                Click(form, "rbPost");
                form.Controls["textBox1"].Text = "правка";
                // The hand edit is discarded: the DELETE radio writes its request over it.
                Click(form, "rbDelete");

                Assert.Equal("{\"Deals\":[" + DealTests.SampleJson + "],\"Reason\":\"Тестовая причина удаления\"}",
                    form.Controls["textBox1"].Text);
            }
        }

        [Fact]
        public void PostThenDeleteReachTheSameSessionThroughCookies()
        {
            using (var form = NewForm())
            {
                Click(form, "rbPost");
                Click(form, "btnPostJson");
                Assert.Equal("{\"Received\":1,\"Stored\":1}", form.Controls["textBox2"].Text);

                // The DELETE reaches the stored deal only if the session cookie from the POST
                // reply was kept in the form's CookieContainer and sent back. The deal then
                // matches field by field, giving Deleted 1 and Remaining 0.
                Click(form, "rbDelete");
                Click(form, "btnDeleteJson");
                Assert.Equal("{\"Deleted\":1,\"Remaining\":0,\"Reason\":\"Тестовая причина удаления\"}",
                    form.Controls["textBox2"].Text);
            }
        }

        [Fact]
        public void SendingWithNoRadioPickedThrowsWebException()
        {
            using (var form = NewForm())
            {
                Assert.Throws<WebException>(() => Click(form, "btnDeleteJson"));
            }
        }
    }
}
