using System;
using System.Collections.Generic;
using System.Linq;
using Silverlight.Host;
using VkApi;
using VkApi.DataTypes;
using VkStub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VkApi.Tests
{
    [CollectionDefinition("Page")]
    public class PageCollection : ICollectionFixture<PageFixture>
    {
    }

    /// <summary>
    /// A fresh Vk, for tests that need one other than Vk.Instance.
    /// </summary>
    public class FreshVk : Vk
    {
    }

    /// <summary>
    /// The app page with the VK script and the API server, on which Vk.Instance is initialized
    /// once, as an app does.
    /// </summary>
    public sealed class PageFixture : IDisposable
    {
        public const string Address = "http://localhost/app.html?api_id=5&viewer_id=7&api_settings=6&auth_key=k&is_app_user=1";
        public static readonly TimeSpan Timeout = TimeSpan.FromSeconds(10);

        public ApiServer Server { get; } = new ApiServer(7, "secret");
        public BrowserPage Page { get; } = Open(Address, true);
        public List<string> TraceLines { get; } = new List<string>();
        public bool Succeeded { get; private set; }
        public string Failure { get; private set; }

        public PageFixture()
        {
            Page.MapOrigin("https://api.vkontakte.ru", Server.Origin);
            Trace.TraceNewLine += TraceLines.Add;
            Vk.Instance.VkInitSucceeded += (s, e) => Succeeded = true;
            Vk.Instance.VkInitFailed += (s, e) => Failure = e.Exception.ToString();
            Vk.Instance.Initialize("plugin", 5, "secret", 7, false);
            Page.RunUntil(() => Succeeded, Timeout);
        }

        public static BrowserPage Open(string address, bool withVk)
        {
            return withVk ? BrowserPage.Open(address, "plugin", "xd_connection.js") : BrowserPage.Open(address, "plugin");
        }

        public void Activate()
        {
            BrowserPage.Current = Page;
        }

        /// <summary>
        /// Makes this page current again and runs its loop until condition holds.
        /// </summary>
        public void RunUntil(Func<bool> condition)
        {
            Activate();
            Assert.True(Page.RunUntil(condition, Timeout), "timed out");
        }

        /// <summary>
        /// Sends one call through Vk.Instance.Api and waits for its reply.
        /// </summary>
        public Response<T> Call<T>(Func<VkApi, ApiCallback<T>, long> call)
        {
            Activate();
            Response<T> response = null;
            call(Vk.Instance.Api, r => response = r);
            RunUntil(() => response != null);
            return response;
        }

        /// <summary>
        /// Asserts that the last request the server received was method, with each name=value.
        /// </summary>
        public void AssertSent(string method, params string[] pairs)
        {
            ApiRequest request = Server.Requests[Server.Requests.Count - 1];
            Assert.Equal(method, request.Method);
            foreach (string pair in pairs)
                Assert.Contains(pair, request.Parameters.Select(p => p.Key + "=" + p.Value));
        }

        public void Dispose()
        {
            Server.Dispose();
        }
    }
}
