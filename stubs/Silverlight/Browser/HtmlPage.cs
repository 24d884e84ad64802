// Stand-in for Silverlight's System.Windows.Browser.HtmlPage, HttpUtility and scripting
// attributes; see README.md. They act on the page that Silverlight.Host.BrowserPage opened last.
using System;
using System.Net;
using Silverlight.Host;

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static HtmlWindow Window { get { return Page.Window; } }

        public static HtmlDocument Document { get { return Page.Document; } }

        public static void RegisterScriptableObject(string scriptKey, object instance)
        {
            Page.Register(scriptKey, instance);
        }

        private static BrowserPage Page
        {
            get { return BrowserPage.Current ?? throw new InvalidOperationException("No page is open."); }
        }
    }

    public static class HttpUtility
    {
        public static string UrlEncode(string s)
        {
            return WebUtility.UrlEncode(s);
        }

        public static string UrlDecode(string s)
        {
            return WebUtility.UrlDecode(s);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ScriptableTypeAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public sealed class ScriptableMemberAttribute : Attribute
    {
    }
}
