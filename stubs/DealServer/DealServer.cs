// Stand-in for the deal server, which can't be had here: it keeps each session's deals in
// memory and answers the POST and DELETE requests that DealProcessingForm sends.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Web.Script.Serialization;

namespace Stubs
{
    public static class DealServer
    {
        private class Request
        {
            public List<Dictionary<string, object>> Deals { get; set; }

            public bool? Replace { get; set; }

            public string Reason { get; set; }
        }

        private static readonly Dictionary<string, List<Dictionary<string, object>>> Sessions =
            new Dictionary<string, List<Dictionary<string, object>>>();

        /// <summary>
        /// Serves on the HttpListener prefix given as the first argument until stopped.
        /// </summary>
        public static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();
            while (true)
            {
                var context = listener.GetContext();
                var session = context.Request.Cookies["session"]?.Value;
                if (session == null || !Sessions.ContainsKey(session))
                {
                    session = Guid.NewGuid().ToString("N");
                    Sessions[session] = new List<Dictionary<string, object>>();
                    context.Response.SetCookie(new Cookie("session", session, "/"));
                }

                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }

                var reply = Answer(context.Request.HttpMethod, body, Sessions[session]);
                if (reply == null)
                {
                    context.Response.StatusCode = 400;
                    reply = "Ожидался JSON с Deals и Replace (POST) или Reason (DELETE)";
                }

                var bytes = Encoding.UTF8.GetBytes(reply);
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Applies the request to the session's deals; null when the body is not such a request.
        /// </summary>
        private static string Answer(string method, string body, List<Dictionary<string, object>> deals)
        {
            var serializer = new JavaScriptSerializer();
            Request request;
            try
            {
                request = serializer.Deserialize<Request>(body);
            }
            catch (Exception)
            {
                return null;
            }

            if (request?.Deals == null)
            {
                return null;
            }

            if (method == "POST" && request.Replace != null)
            {
                if (request.Replace.Value)
                {
                    deals.Clear();
                }
                deals.AddRange(request.Deals);
                return serializer.Serialize(new { Received = request.Deals.Count, Stored = deals.Count });
            }

            if (method == "DELETE" && request.Reason != null)
            {
                var deleted = deals.RemoveAll(d => request.Deals.Any(r => r.Count == d.Count
                    && r.All(field => d.TryGetValue(field.Key, out var value) && Equals(field.Value, value))));
                return serializer.Serialize(new { Deleted = deleted, Remaining = deals.Count, request.Reason });
            }

            return null;
        }
    }
}
