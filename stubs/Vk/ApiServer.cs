// Stand-in for VK's API server; see README.md. An HttpListener on 127.0.0.1 that answers
// GET /api.php as JSONP from a table of replies that the host side gives, after checking the
// request's signature against its viewer id and secret.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace VkStub
{
    /// <summary>
    /// One request as the server received it: its method and its pairs, in order.
    /// </summary>
    public sealed class ApiRequest
    {
        internal ApiRequest(IList<KeyValuePair<string, string>> parameters)
        {
            Parameters = parameters.ToList();
            Received = DateTime.UtcNow;
        }

        public IReadOnlyList<KeyValuePair<string, string>> Parameters { get; }
        public DateTime Received { get; }
        public string Method { get { return this["method"]; } }

        /// <summary>
        /// The first value sent under name, or null.
        /// </summary>
        public string this[string name]
        {
            get { return Parameters.Where(p => p.Key == name).Select(p => p.Value).FirstOrDefault(); }
        }
    }

    public sealed class ApiServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<ApiRequest> _requests = new List<ApiRequest>();
        private readonly Thread _thread;

        public ApiServer(long viewerId, string secret, int port = 0)
        {
            ViewerId = viewerId;
            Secret = secret;
            Replies = new Dictionary<string, string>();
            Port = port != 0 ? port : FreePort();
            _listener.Prefixes.Add(Origin + "/");
            _listener.Start();
            _thread = new Thread(Serve) { IsBackground = true };
            _thread.Start();
        }

        public long ViewerId { get; set; }
        public string Secret { get; set; }
        public int Port { get; }
        public string Origin { get { return "http://127.0.0.1:" + Port; } }

        /// <summary>
        /// Method name → the JSON value that the server answers it with.
        /// </summary>
        public IDictionary<string, string> Replies { get; }

        public IReadOnlyList<ApiRequest> Requests
        {
            get { lock (_requests) return _requests.ToList(); }
        }

        /// <summary>
        /// Adds the replies of a JSON file whose object maps each method to its reply.
        /// </summary>
        public void LoadReplies(string path)
        {
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (JsonProperty reply in document.RootElement.EnumerateObject())
                    Replies[reply.Name] = reply.Value.GetRawText();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("VK API server: " + ex.Message);
                    context.Response.Abort();
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string raw = context.Request.RawUrl ?? "";
            int mark = raw.IndexOf('?');
            if (context.Request.HttpMethod != "GET" || (mark < 0 ? raw : raw.Substring(0, mark)) != "/api.php")
            {
                context.Response.StatusCode = 404;
                context.Response.Close();
                return;
            }

            List<KeyValuePair<string, string>> pairs = new List<KeyValuePair<string, string>>();
            foreach (string pair in (mark < 0 ? "" : raw.Substring(mark + 1)).Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                pairs.Add(new KeyValuePair<string, string>(WebUtility.UrlDecode(parts[0]), parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : ""));
            }
            ApiRequest request = new ApiRequest(pairs);
            lock (_requests)
                _requests.Add(request);
            Console.WriteLine("VK API server: " + request.Method + " " + string.Join("&", pairs.Select(p => p.Key + "=" + p.Value)));

            // The last sig is the signature; every other pair is signed, sorted by name.
            int sigIndex = pairs.FindLastIndex(p => p.Key == "sig");
            List<KeyValuePair<string, string>> signed = pairs.Where((p, i) => i != sigIndex).OrderBy(p => p.Key, StringComparer.Ordinal).ToList();
            string expected = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(
                ViewerId + string.Concat(signed.Select(p => p.Key + "=" + p.Value)) + Secret)));

            // VK's server builds each answer from the request, but this one gives the same canned
            // reply for a method whatever else is sent.
            string json;
            if (sigIndex < 0 || pairs[sigIndex].Value != expected)
                json = Error(4, "Incorrect signature", pairs);
            else if (request.Method != null && Replies.TryGetValue(request.Method, out string reply))
                json = "{\"response\":" + reply + "}";
            else
                json = Error(3, "Unknown method passed", pairs);

            byte[] body = Encoding.UTF8.GetBytes(request["callback"] + "(" + json + ");");
            context.Response.ContentType = "text/javascript; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static string Error(int code, string message, List<KeyValuePair<string, string>> pairs)
        {
            return JsonSerializer.Serialize(new
            {
                error = new
                {
                    error_code = code,
                    error_msg = message,
                    request_params = pairs.Select(p => new { key = p.Key, value = p.Value })
                }
            });
        }
    }
}
