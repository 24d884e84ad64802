/*
 * Tests how an app uses Vk: launch parameters read from the page's query string, Initialize on
 * pages with the VK script, without it and with a script that reports success at once, and the
 * External calls and events. Tests that need an uninitialized instance open their own page and
 * build a FreshVk. The rest use the shared Vk.Instance on the fixture page and call Activate
 * first, since other tests make other pages current. Record subscribes to the External events
 * around one action and runs the loop until focus has returned once per box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Browser;
using Silverlight.Host;
using VkApi.DataTypes;
using Xunit;

namespace VkApi.Tests
{
    /// <summary>
    /// Vk as an app uses it: launch parameters, Initialize and the External page calls.
    /// </summary>
    [Collection("Page")]
    public class VkTests
    {
        private readonly PageFixture _page;

        public VkTests(PageFixture page)
        {
            _page = page;
        }

        [Fact]
        public void Parameters_come_from_the_page_address()
        {
            InitialParameters parameters = Vk.Instance.Parameters;
            Assert.Equal(5, parameters.ApplicationID);
            Assert.Equal(7, parameters.ViewerID);
            // The fixture address carries api_settings=6, which must decode to these two flags.
            Assert.Equal(UserSettings.FriendsAccess | UserSettings.PhotosAccess, parameters.ApplicationSettings);
            Assert.Equal("k", parameters.AuthKey);
            Assert.True(parameters.IsApplicationUser);
        }

        [Fact]
        public void Parameters_with_a_bad_or_missing_value()
        {
            // A non-numeric api_id reads as 0, and the absent auth_key and is_app_user read as an
            // empty string and false.
            PageFixture.Open("http://localhost/app.html?api_id=abc&viewer_id=7", true);
            InitialParameters parameters = new FreshVk().Parameters;
            Assert.Equal(0, parameters.ApplicationID);
            Assert.Equal(7, parameters.ViewerID);
            Assert.Equal("", parameters.AuthKey);
            Assert.False(parameters.IsApplicationUser);
        }

        [Fact]
        public void Api_and_External_before_Initialize_throw()
        {
            // A fresh page is opened so that FreshVk reads the fixture's query string without
            // touching Vk.Instance.
            PageFixture.Open(PageFixture.Address, true);
            FreshVk vk = new FreshVk();
            Assert.Throws<NotInitializedException>(() => vk.Api);
            Assert.Throws<NotInitializedException>(() => vk.External);
        }

        [Fact]
        public void Initialize_succeeds_on_the_VK_page()
        {
            Assert.True(_page.Succeeded, _page.Failure);
            // The line comes from the fixture's trace subscription, made before Vk.Instance was
            // initialized.
            Assert.Contains("Vk: VK Init function succeeded", _page.TraceLines);
            Assert.NotNull(Vk.Instance.External);
            Assert.NotNull(Vk.Instance.Api);
        }

        [Fact]
        public void Initialize_inserts_the_backup_VK_script_on_a_page_without_VK()
        {
            // Passing false leaves out xd_connection.js, so the page has no VK object until
            // Initialize inserts its backup script.
            BrowserPage page = PageFixture.Open(PageFixture.Address, false);
            FreshVk vk = new FreshVk();
            bool succeeded = false;
            vk.VkInitSucceeded += (s, e) => succeeded = true;
            vk.Initialize("plugin", 5, "secret", 7, false);
            Assert.True(page.RunUntil(() => succeeded, PageFixture.Timeout));
            // The fixture's TraceLines collects trace lines from every Vk, so the message from
            // this FreshVk appears there too.
            Assert.Contains("Vk: Backup VK Init succeeded", _page.TraceLines);
            Assert.NotNull(vk.Api);
        }

        [Fact]
        public void Initialize_gives_Api_to_a_success_that_the_page_reports_at_once()
        {
            string script = Path.GetTempFileName();
            // The script's init calls success synchronously, inside Initialize itself.
            File.WriteAllText(script, "var VK = { init: function (success, failure) { success(); }, addCallback: function () { }, External: {} };");
            BrowserPage.Open(PageFixture.Address, "plugin", script);
            File.Delete(script);
            FreshVk vk = new FreshVk();
            VkApi api = null;
            vk.VkInitSucceeded += (s, e) => api = vk.Api;
            vk.Initialize("plugin", 5, "secret", 7, false);
            // No loop is run, so this only passes if Api is already set when VkInitSucceeded is
            // raised from inside Initialize.
            Assert.NotNull(api);
        }

        [Fact]
        public void Initialize_without_launch_parameters_fails()
        {
            // An address with no query string gives the VK script no launch parameters, so its
            // init reports failure.
            BrowserPage page = PageFixture.Open("http://localhost/app.html", true);
            FreshVk vk = new FreshVk();
            Exception failure = null;
            vk.VkInitFailed += (s, e) => failure = e.Exception;
            vk.Initialize("plugin", 5, "secret", 7, false);
            Assert.True(page.RunUntil(() => failure != null, PageFixture.Timeout));
            Assert.Equal("Vk initialization script failed", failure.Message);
        }

        [Fact]
        public void SetTitle_reaches_the_page_title()
        {
            _page.Activate();
            Vk.Instance.External.SetTitle("Game");
            // SetTitle should reach the page synchronously, with no loop run.
            Assert.Equal("Game", HtmlPage.Document.GetProperty("title"));
        }

        [Fact]
        public void Boxes_raise_their_events_between_blur_and_focus()
        {
            List<string> events = Record(Vk.Instance.External, () =>
            {
                Vk.Instance.External.ShowSettingsBox(UserSettings.FriendsAccess | UserSettings.PhotosAccess);
                Vk.Instance.External.ShowInstallBox();
            }, 2);
            // Each box is expected to raise blur, then its own event, then focus, and the flags
            // passed to the settings box come back as 6.
            Assert.Equal(new[] { "blur", "settings 6", "focus", "blur", "added", "focus" }, events);
        }

        [Fact]
        public void PaymentBox_raises_BalanceChanged_only_when_paid()
        {
            // Without test payment switched on, the payment box only blurs and refocuses and
            // raises no BalanceChanged.
            Assert.Equal(new[] { "blur", "focus" }, Record(Vk.Instance.External, () => Vk.Instance.External.ShowPaymentBox(3), 1));

            ScriptObject vk = (ScriptObject)HtmlPage.Window.GetProperty("VK");
            // Switches the page's VK object into a mode where the payment box pays. It is switched
            // off again in finally because the page is shared.
            vk.Invoke("setTestPayment", true);
            try
            {
                Assert.Contains("balance 3", Record(Vk.Instance.External, () => Vk.Instance.External.ShowPaymentBox(3), 1));
            }
            finally
            {
                vk.Invoke("setTestPayment", false);
            }
        }

        [Fact]
        public void ResizeWindow_arrives_at_the_page_with_its_arguments()
        {
            _page.Activate();
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // The page writes the resizeWindow call to the console, so output is redirected to
            // capture it and restored even if the call throws.
            Console.SetOut(output);
            try
            {
                Vk.Instance.External.ResizeWindow(800, 600);
            }
            finally
            {
                Console.SetOut(console);
            }
            Assert.Contains("VK.External.resizeWindow(800, 600)", output.ToString());
        }

        /// <summary>
        /// The External events that act raises, until focus has come back boxes times.
        /// </summary>
        private List<string> Record(VkExternal external, Action act, int boxes)
        {
            // Each handler appends one label per event, so the list keeps the order in which
            // events were raised.
            List<string> events = new List<string>();
            EventHandler blur = (s, e) => events.Add("blur");
            EventHandler focus = (s, e) => events.Add("focus");
            EventHandler added = (s, e) => events.Add("added");
            SettingsChanged_Handler settings = value => events.Add("settings " + (int)value);
            BalanceChanged_Handler balance = value => events.Add("balance " + value);
            external.WindowBlur += blur;
            external.WindowFocus += focus;
            external.ApplicationAdded += added;
            external.SettingsChanged += settings;
            external.BalanceChanged += balance;
            try
            {
                _page.Activate();
                act();
                // Counting focus events marks completion, since each box ends by raising focus.
                _page.RunUntil(() => events.FindAll(e => e == "focus").Count == boxes);
            }
            finally
            {
                // All handlers are removed so that the shared External does not keep appending to
                // this list during later tests.
                external.WindowBlur -= blur;
                external.WindowFocus -= focus;
                external.ApplicationAdded -= added;
                external.SettingsChanged -= settings;
                external.BalanceChanged -= balance;
            }
            return events;
        }
    }
}
