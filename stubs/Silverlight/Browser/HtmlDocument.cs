// Stand-in for Silverlight's System.Windows.Browser.HtmlDocument and HtmlElement; see README.md.
using System;
using System.Collections.Generic;
using Jint.Native;
using Silverlight.Host;

namespace System.Windows.Browser
{
    /// <summary>
    /// The page's document: the script object "document", with its launch query and elements.
    /// </summary>
    public class HtmlDocument : ScriptObject
    {
        internal HtmlDocument(BrowserPage page, JsValue document, Dictionary<string, string> queryString)
            : base(page, document)
        {
            QueryString = queryString;
            DocumentElement = new HtmlElement(page, "html", true);
        }

        /// <summary>
        /// The pairs of the page address's query string, URL-decoded.
        /// </summary>
        public Dictionary<string, string> QueryString { get; }

        public HtmlElement DocumentElement { get; }

        public HtmlElement CreateElement(string tagName)
        {
            return new HtmlElement(Page, tagName, false);
        }
    }

    /// <summary>
    /// An element of the page. A script element appended to the document runs: its text at once,
    /// its src fetched later on the page's loop. A script error is printed, as a browser does.
    /// </summary>
    public class HtmlElement : ScriptObject
    {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();
        private readonly string _tagName;
        private bool _attached;

        internal HtmlElement(BrowserPage page, string tagName, bool attached) : base(page, JsValue.Undefined)
        {
            _tagName = tagName;
            _attached = attached;
        }

        public override object GetProperty(string name)
        {
            return _properties.TryGetValue(name, out object value) ? value : null;
        }

        public override void SetProperty(string name, object value)
        {
            _properties[name] = value;
        }

        public void AppendChild(HtmlElement element)
        {
            if (!_attached || element._attached)
                return;
            element._attached = true;
            if (!string.Equals(element._tagName, "script", StringComparison.OrdinalIgnoreCase))
                return;
            if (element.GetProperty("src") is string src)
                Page.Load(src);
            else if (element.GetProperty("text") is string text)
                BrowserPage.Report(() => Page.Run(text));
        }
    }
}
