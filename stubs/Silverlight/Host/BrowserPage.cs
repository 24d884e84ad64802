// Stand-in for the browser page that hosts the Silverlight plug-in (host side); see README.md.
// One page: its address, the plug-in element's id and its scripts, run in a Jint engine whose
// global object is the window, with one loop on the calling thread as the browser's UI thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Browser;
using Jint;
using Jint.Native;
using Jint.Runtime.Interop;

namespace Silverlight.Host
{
    public sealed class BrowserPage
    {
        private static readonly HttpClient Http = new HttpClient();

        private readonly List<Tuple<DateTime, long, Action>> _jobs = new List<Tuple<DateTime, long, Action>>();
        private readonly Dictionary<string, string> _origins = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly JsObject _content;
        private long _sequence;

        /// <summary>
        /// The page that HtmlPage, Application and DispatcherTimer act on: the one opened last.
        /// </summary>
        public static BrowserPage Current { get; set; }

        internal Engine Engine { get; }
        internal HtmlWindow Window { get; }
        internal HtmlDocument Document { get; }

        private BrowserPage(string address, string pluginId)
        {
            Uri uri = new Uri(address);
            Engine = new Engine();
            Engine.SetValue("window", Engine.Global);

            JsObject location = new JsObject(Engine);
            location.Set("href", address);
            location.Set("search", uri.Query);
            location.Set("hash", uri.Fragment);
            Engine.SetValue("location", location);

            _content = new JsObject(Engine);
            JsObject plugin = new JsObject(Engine);
            plugin.Set("id", pluginId);
            plugin.Set("content", _content);
            JsObject document = new JsObject(Engine);
            document.Set("title", "");
            document.Set("getElementById", Function("getElementById",
                args => args.Length > 0 && args[0].IsString() && args[0].AsString() == pluginId ? plugin : JsValue.Null));
            Engine.SetValue("document", document);

            Engine.SetValue("setTimeout", Function("setTimeout", args =>
            {
                JsValue callback = args[0];
                double delay = args.Length > 1 && args[1].IsNumber() ? args[1].AsNumber() : 0;
                return Post(TimeSpan.FromMilliseconds(delay), () => Engine.Call(callback, JsValue.Undefined, Array.Empty<JsValue>()));
            }));
            JsObject console = new JsObject(Engine);
            console.Set("log", Function("log", args =>
            {
                Console.WriteLine(string.Join(" ", args.Select(a => a.ToString())));
                return JsValue.Undefined;
            }));
            Engine.SetValue("console", console);

            Dictionary<string, string> query = new Dictionary<string, string>();
            foreach (string pair in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split('=', 2);
                query[WebUtility.UrlDecode(parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode(parts[1]) : "";
            }

            Window = new HtmlWindow(this, Engine.Global);
            Document = new HtmlDocument(this, document, query);
        }

        /// <summary>
        /// Opens the page at address, with the plug-in element of id pluginId, and runs the page's
        /// script files in order. The page becomes Current.
        /// </summary>
        public static BrowserPage Open(string address, string pluginId, params string[] scriptFiles)
        {
            BrowserPage page = new BrowserPage(address, pluginId);
            Current = page;
            foreach (string file in scriptFiles)
                page.Run(File.ReadAllText(file));
            return page;
        }

        /// <summary>
        /// Script sources that start with the origin from are fetched from the origin to instead.
        /// </summary>
        public void MapOrigin(string from, string to)
        {
            _origins[from.TrimEnd('/')] = to.TrimEnd('/');
        }

        /// <summary>
        /// Runs the page's loop until condition holds (true) or the time-out passes (false).
        /// Jobs run in due order; a script error inside one is printed and the loop goes on.
        /// </summary>
        public bool RunUntil(Func<bool> condition, TimeSpan timeout)
        {
            DateTime deadline = DateTime.UtcNow + timeout;
            while (!condition())
            {
                DateTime now = DateTime.UtcNow;
                if (now >= deadline)
                    return false;
                Tuple<DateTime, long, Action> next = _jobs.OrderBy(j => j.Item1).ThenBy(j => j.Item2).FirstOrDefault();
                if (next == null || next.Item1 > now)
                {
                    DateTime wake = next == null || next.Item1 > deadline ? deadline : next.Item1;
                    Thread.Sleep(TimeSpan.FromMilliseconds(Math.Clamp((wake - now).TotalMilliseconds, 1, 20)));
                    continue;
                }
                _jobs.Remove(next);
                Report(next.Item3);
            }
            return true;
        }

        /// <summary>
        /// Runs a script job as a browser does: an error is printed, not thrown to whoever
        /// started the job.
        /// </summary>
        internal static void Report(Action job)
        {
            try
            {
                job();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Page script error: " + ex.Message);
            }
        }

        internal long Post(TimeSpan delay, Action job)
        {
            _jobs.Add(Tuple.Create(DateTime.UtcNow + delay, ++_sequence, job));
            return _sequence;
        }

        internal void Run(string script)
        {
            Engine.Execute(script);
        }

        /// <summary>
        /// A script element with a src: fetched over HTTP on the loop, and the reply run as script.
        /// </summary>
        internal void Load(string src)
        {
            string address = src;
            foreach (KeyValuePair<string, string> origin in _origins)
            {
                if (src.StartsWith(origin.Key + "/", StringComparison.OrdinalIgnoreCase))
                    address = origin.Value + src.Substring(origin.Key.Length);
            }
            Post(TimeSpan.Zero, () => Run(Http.GetStringAsync(address).GetAwaiter().GetResult()));
        }

        /// <summary>
        /// Makes obj reachable from script as document.getElementById(pluginId).content[key]. Only
        /// its [ScriptableMember] methods, or every public one where the type is [ScriptableType].
        /// </summary>
        internal void Register(string key, object obj)
        {
            bool all = obj.GetType().IsDefined(typeof(ScriptableTypeAttribute), true);
            JsObject facade = new JsObject(Engine);
            foreach (MethodInfo method in obj.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                if (method.IsSpecialName || !(all || method.IsDefined(typeof(ScriptableMemberAttribute), true)))
                    continue;
                facade.Set(method.Name, Function(method.Name, args =>
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    object[] values = new object[parameters.Length];
                    for (int i = 0; i < parameters.Length; i++)
                        values[i] = ScriptObject.FromScript(this, i < args.Length ? args[i] : JsValue.Undefined, parameters[i].ParameterType);
                    try
                    {
                        return ScriptObject.ToScript(this, method.Invoke(obj, values));
                    }
                    catch (TargetInvocationException ex)
                    {
                        ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                        throw;
                    }
                }));
            }
            _content.Set(key, facade);
        }

        private ClrFunction Function(string name, Func<JsValue[], JsValue> body)
        {
            return new ClrFunction(Engine, name, (self, args) => body(args));
        }
    }
}
