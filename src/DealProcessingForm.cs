/*
 * A Windows Forms dialog that builds a JSON request for one deal and sends it to a fixed URL.
 * Selecting a radio button serializes the envelope from Deal.GetPostRequest or
 * Deal.GetDeleteRequest into the upper text box, where the user can edit it. Pressing a button
 * sends that box's current text as the body of a POST or DELETE request, then shows the response
 * body in the lower box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Web.Script.Serialization;

namespace CSharpExample
{
    public class DealProcessingForm : Form
    {
        private readonly Deal _deal;
        private readonly string _url;
        /// <summary>
        /// Supplied by the caller and attached to every request, so cookies the server sets are
        /// kept and sent back on later calls.
        /// </summary>
        private readonly CookieContainer _cookieContainer;
        private IContainer components;
        private Button btnPostJson;
        private Button btnDeleteJson;
        private TextBox textBox1;
        private RadioButton rbDelete;
        private RadioButton rbPost;
        private TextBox textBox2;

        public DealProcessingForm(Deal deal, string url, CookieContainer cookieContainer)
        {
            _deal = deal;
            _url = url;
            _cookieContainer = cookieContainer;

            InitializeComponent();
        }

        private void btnPostJson_Click(object sender, EventArgs e)
        {
            // Sends whatever text the box holds, including manual edits; an empty box sends an
            // empty body.
            textBox2.Text = Post(textBox1.Text);
        }

        private void btnDeleteJson_Click(object sender, EventArgs e)
        {
            textBox2.Text = Delete(textBox1.Text);
        }

        private string Delete(string data)
        {
            var bytes = Encoding.UTF8.GetBytes(data);

            var httpRequest = (HttpWebRequest)WebRequest.Create(_url);
            httpRequest.Method = "DELETE";
            httpRequest.CookieContainer = _cookieContainer;
            httpRequest.ContentType = "text/plain";
            // Closes the connection after each request instead of reusing it.
            httpRequest.KeepAlive = false;
            // Timeout.Infinite disables the timeout, so the UI thread blocks until the server
            // answers.
            httpRequest.Timeout = Timeout.Infinite;
            // Uses the byte count, not the character count: "да" is 2 characters but 4 UTF-8
            // bytes.
            httpRequest.ContentLength = bytes.LongLength;
            using (var reqStream = httpRequest.GetRequestStream())
            {
                reqStream.Write(bytes, 0, bytes.Length);
            }

            using (var httpResponse = (HttpWebResponse)httpRequest.GetResponse())
            using (var reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Same sequence as Delete apart from the HTTP method.
        /// </summary>
        private string Post(string data)
        {
            var bytes = Encoding.UTF8.GetBytes(data);

            var httpRequest = (HttpWebRequest)WebRequest.Create(_url);
            httpRequest.Method = "POST";
            httpRequest.CookieContainer = _cookieContainer;
            httpRequest.ContentType = "text/plain";
            httpRequest.KeepAlive = false;
            httpRequest.Timeout = Timeout.Infinite;
            httpRequest.ContentLength = bytes.Length;
            using (var reqStream = httpRequest.GetRequestStream())
            {
                reqStream.Write(bytes, 0, bytes.Length);
            }

            using (var httpResponse = (HttpWebResponse)httpRequest.GetResponse())
            using (var reader = new StreamReader(httpResponse.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// CheckedChanged fires on both checking and unchecking, and each time it overwrites the
        /// upper box, discarding any edits.
        /// </summary>
        private void rbPost_CheckedChanged(object sender, EventArgs e)
        {
            var env = Deal.GetPostRequest(new[] { _deal }, true);
            var serializer = new JavaScriptSerializer();
            textBox1.Text = serializer.Serialize(env);
        }

        private void rbDelete_CheckedChanged(object sender, EventArgs e)
        {
            // Passes a fixed reason string with the single deal.
            var env = Deal.GetDeleteRequest(new[] { _deal }, "Тестовая причина удаления");
            var serializer = new JavaScriptSerializer();
            textBox1.Text = serializer.Serialize(env);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnPostJson = new Button();
            btnDeleteJson = new Button();
            textBox1 = new TextBox();
            rbDelete = new RadioButton();
            rbPost = new RadioButton();
            textBox2 = new TextBox();
            SuspendLayout();
            // 
            // btnPostJson
            // 
            btnPostJson.Location = new Point(12, 200);
            btnPostJson.Name = "btnPostJson";
            btnPostJson.Size = new Size(171, 23);
            btnPostJson.TabIndex = 51;
            btnPostJson.Text = "отправить POST запрос";
            btnPostJson.UseVisualStyleBackColor = true;
            btnPostJson.Click += new EventHandler(btnPostJson_Click);
            // 
            // btnDeleteJson
            // 
            btnDeleteJson.Location = new Point(422, 200);
            btnDeleteJson.Name = "btnDeleteJson";
            btnDeleteJson.Size = new Size(184, 23);
            btnDeleteJson.TabIndex = 52;
            btnDeleteJson.Text = "отправить DELETE запрос";
            btnDeleteJson.UseVisualStyleBackColor = true;
            btnDeleteJson.Click += new EventHandler(btnDeleteJson_Click);
            // 
            // textBox1
            // 
            textBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox1.Location = new Point(12, 46);
            textBox1.Multiline = true;
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(594, 148);
            textBox1.TabIndex = 53;
            // 
            // rbDelete
            // 
            rbDelete.AutoSize = true;
            rbDelete.Location = new Point(189, 13);
            rbDelete.Name = "rbDelete";
            rbDelete.Size = new Size(184, 17);
            rbDelete.TabIndex = 54;
            rbDelete.TabStop = true;
            rbDelete.Text = "сформировать DELETE запрос";
            rbDelete.UseVisualStyleBackColor = true;
            rbDelete.CheckedChanged += new EventHandler(rbDelete_CheckedChanged);
            // 
            // rbPost
            // 
            rbPost.AutoSize = true;
            rbPost.Location = new Point(12, 13);
            rbPost.Name = "rbPost";
            rbPost.Size = new Size(171, 17);
            rbPost.TabIndex = 55;
            rbPost.TabStop = true;
            rbPost.Text = "сформировать POST запрос";
            rbPost.UseVisualStyleBackColor = true;
            rbPost.CheckedChanged += new EventHandler(rbPost_CheckedChanged);
            // 
            // textBox2
            // 
            textBox2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox2.Location = new Point(12, 241);
            textBox2.Multiline = true;
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(594, 131);
            textBox2.TabIndex = 56;
            // 
            // DealProcessingForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(618, 384);
            Controls.Add(textBox2);
            Controls.Add(rbPost);
            Controls.Add(rbDelete);
            Controls.Add(textBox1);
            Controls.Add(btnPostJson);
            Controls.Add(btnDeleteJson);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "DealProcessingForm";
            StartPosition = FormStartPosition.CenterParent;
            Text = "DealProcessingForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
