using System;
using System.IO;
using System.Linq;
using Silverlight.Host;
using VkApi;
using VkApi.DataTypes;
using VkStub;

namespace VkApiExample
{
    /// <summary>
    /// Does the host's part (the API server stand-in, the page with the VK script) and then what an
    /// app does: reads its launch parameters, initializes Vk and makes a few calls.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Matches viewer_id=7 in the page address below and is the viewer id the server checks
        /// signatures with; the API calls below also ask about this user.
        /// </summary>
        private const long ViewerId = 7;
        /// <summary>
        /// The same value goes to the server and to Initialize below; the server rejects any
        /// request whose sig was not made with it.
        /// </summary>
        private const string Secret = "example-secret";

        public static int Main()
        {
            string here = AppContext.BaseDirectory;
            using ApiServer server = new ApiServer(ViewerId, Secret);
            // Each top-level name in replies.json becomes a method the server can answer; any
            // other method gets the server's error 3.
            server.LoadReplies(Path.Combine(here, "replies.json"));
            // The query string holds the launch parameters as a page address would; "plugin" is
            // the element id that Initialize is given below.
            BrowserPage page = BrowserPage.Open(
                "http://localhost/app.html?api_id=5&viewer_id=7&viewer_type=2&api_settings=6&auth_key=k&is_app_user=1&language=0",
                "plugin", Path.Combine(here, "xd_connection.js"));
            // Without this mapping, a script element whose src starts with the VK API origin would
            // be fetched from that real host instead of the local server.
            page.MapOrigin("https://api.vkontakte.ru", server.Origin);

            InitialParameters parameters = Vk.Instance.Parameters;
            Console.WriteLine("Parameters: api_id={0} viewer_id={1} viewer_type={2} settings={3} auth_key={4} is_app_user={5}",
                parameters.ApplicationID, parameters.ViewerID, parameters.ViewerType, parameters.ApplicationSettings,
                parameters.AuthKey, parameters.IsApplicationUser);

            // -1 means neither init event has fired yet; if none ever does, RunUntil times out and
            // Main returns 1.
            int pending = -1;
            bool failed = false;
            Trace.TraceNewLine += text => Console.WriteLine("Trace: " + text);
            Vk.Instance.VkInitFailed += (s, e) =>
            {
                Console.WriteLine("VkInitFailed: " + e.Exception.Message);
                failed = true;
                pending = 0;
            };
            Vk.Instance.VkInitSucceeded += (s, e) =>
            {
                Console.WriteLine("VkInitSucceeded");
                // Four: one for each of the three API callbacks below and one for the WindowFocus
                // event.
                pending = 4;
                VkApi.VkApi api = Vk.Instance.Api;
                api.GetProfiles(new long[] { ViewerId }, ProfileFields.first_name | ProfileFields.last_name, r =>
                {
                    Console.WriteLine("GetProfiles: " + (r.IsError ? r.Error.error_msg : string.Join(", ", r.ResponseData.Select(p => p.uid + " " + p.first_name + " " + p.last_name))));
                    pending--;
                });
                api.Notes_Get(ViewerId, null, null, 10, null, r =>
                {
                    Console.WriteLine("Notes_Get: " + (r.IsError ? r.Error.error_msg : string.Join(", ", r.ResponseData.Select(n => n.nid + " \"" + n.title + "\": " + n.text))));
                    pending--;
                });
                api.Audio_Search("krovi", r =>
                {
                    Console.WriteLine("Audio_Search: " + (r.IsError ? r.Error.error_msg : string.Join(", ", r.ResponseData.Select(a => a.artist + " - " + a.title + " (" + a.duration + " s)"))));
                    pending--;
                });
                Vk.Instance.External.SetTitle("VkApi example");
                Vk.Instance.External.ShowSettingsBox(UserSettings.FriendsAccess | UserSettings.PhotosAccess);
            };

            Vk.Instance.Initialize("plugin", parameters.ApplicationID, Secret, ViewerId, false);
            // Skipped only when VkInitFailed already ran during Initialize and set pending to 0;
            // after a success during Initialize, pending is 4 and these handlers are still needed.
            if (pending != 0)
            {
                VkExternal external = Vk.Instance.External;
                external.WindowBlur += (s, e) => Console.WriteLine("WindowBlur");
                external.SettingsChanged += settings => Console.WriteLine("SettingsChanged: " + settings);
                external.WindowFocus += (s, e) =>
                {
                    Console.WriteLine("WindowFocus");
                    pending--;
                };
            }

            // Jobs posted to the page, such as script fetches, setTimeout callbacks and timer
            // ticks, run only inside this call, so anything that waits on them fires here.
            if (!page.RunUntil(() => pending == 0, TimeSpan.FromSeconds(20)))
            {
                Console.Error.WriteLine("Timed out waiting for replies.");
                return 1;
            }
            // Reached with pending at 0, either from the failure handler or after all four
            // count-downs that follow a success.
            return failed ? 1 : 0;
        }
    }
}
