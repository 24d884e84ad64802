/*
 * Bridges the Silverlight control and the page's JavaScript. The constructor registers the
 * instance under the script name "VkFacade" and then injects two embedded script resources into
 * the page, writing the control's element ID into the second. Page script then calls the public
 * ScriptableMember methods, and each one raises the matching internal event so code inside the
 * assembly can react to init results, API responses, settings, balance and window focus changes.
 * InsertBackupVK injects a third embedded script on demand.
 */
using System;
using System.IO;
using System.Windows.Browser;
using System.Windows;
using System.Windows.Resources;
using VkApi.DataTypes;

namespace VkApi
{
    /// <summary>
    /// ScriptableType lets the browser bridge reach members marked ScriptableMember once the
    /// instance is registered.
    /// </summary>
    [ScriptableType]
    public class VkScriptable
    {
        /// <summary>
        /// These events are internal, so only this assembly can subscribe, while the methods that
        /// raise them are public to script.
        /// </summary>
        internal event EventHandler ApplicationAdded;
        internal event SettingsChanged_Handler SettingsChanged;
        internal event BalanceChanged_Handler BalanceChanged;
        internal event EventHandler WindowBlur;
        internal event EventHandler WindowFocus;
        internal event EventHandler InitOk;
        internal event EventHandler InitFailed;
        internal event ApiResponse_Handler ApiResponse;

        private const string INIT_FUNCTION_SCRIPT = @"

                function VkApi_InitVK() {
                    VK.init(function() {
                        // Add calbacks
                        VK.addCallback('onApplicationAdded', onApplicationAdded);
                        VK.addCallback('onSettingsChanged', onSettingsChanged);
                        VK.addCallback('onBalanceChanged', onBalanceChanged);
                        VK.addCallback('onWindowBlur', onWindowBlur);
                        VK.addCallback('onWindowFocus', onWindowFocus);

                        // API initialization succeed
                        element = document.getElementById('{0}');
                        element.content.VkFacade.OnInitOk();

                    }, function() {
                        // API initialization failed
                        element = document.getElementById('{0}');
                        element.content.VkFacade.OnInitFailed();
                    });
                }

                function translator(num) {
                    return function(data) {
                        callback(num, data);
                    };
                }

                function callback(num, data) {
                    element = document.getElementById('{0}');
                    element.content.VkFacade.OnApiResponse(num, JSON.stringify(data));
                }

                function onApplicationAdded() {
                    element = document.getElementById('{0}');
                    element.content.VkFacade.OnApplicationAdded();
                }

                function onSettingsChanged(settings) {
                    element = document.getElementById('{0}');
                    element.content.VkFacade.OnSettingsChanged(settings);
                }

                function onBalanceChanged(balance) {
                    element = document.getElementById('{0}');
                    element.content.VkFacade.OnBalanceChanged(balance);
                }

                function onWindowBlur() {
                    element = document.getElementById('{0}');
                    element.content.VkFacade.OnWindowBlur();
                }

                function onWindowFocus() {
                    element = document.getElementById('{0}');
                    element.content.VkFacade.OnWindowFocus();
                }

                ";

        /// <summary>
        /// HTML element ID of the control, substituted for "{0}" in ScriptableFuncs.js; it is set
        /// once in the constructor.
        /// </summary>
        private string _objectID;

        internal VkScriptable(string objectID)
        {
            _objectID = objectID;
            // Registering before injecting means the object is already reachable as "VkFacade"
            // when the inserted code runs.
            HtmlPage.RegisterScriptableObject("VkFacade", this);
            InsertScripts();
        }

        #region JavaScript Events

        [ScriptableMember]
        public void OnInitOk()
        {
            // The null check skips raising when nothing has subscribed, since invoking a null
            // event delegate would throw; every On* method below follows the same pattern.
            if (InitOk != null)
            {
                InitOk(this, EventArgs.Empty);
            }
        }

        [ScriptableMember]
        public void OnInitFailed()
        {
            if (InitFailed != null)
            {
                InitFailed(this, EventArgs.Empty);
            }
        }

        [ScriptableMember]
        public void OnApiResponse(long requestID, string jsonData)
        {
            if (ApiResponse != null)
            {
                // Forwards requestID and the raw JSON text unchanged; parsing is left to
                // subscribers.
                ApiResponse(requestID, jsonData);
            }
        }

        [ScriptableMember]
        public void OnApplicationAdded()
        {
            if (ApplicationAdded != null)
            {
                // For the EventHandler-based events, the sender is this facade and the args are
                // EventArgs.Empty.
                ApplicationAdded(this, EventArgs.Empty);
            }
        }

        [ScriptableMember]
        public void OnSettingsChanged(int settings)
        {
            if (SettingsChanged != null)
            {
                // The int from script is cast straight to UserSettings, with no range check here.
                SettingsChanged((UserSettings)settings);
            }
        }

        [ScriptableMember]
        public void OnBalanceChanged(int balance)
        {
            if (BalanceChanged != null)
            {
                // The balance from script is passed on as the raw int.
                BalanceChanged(balance);
            }
        }

        [ScriptableMember]
        public void OnWindowBlur()
        {
            if (WindowBlur != null)
            {
                WindowBlur(this, EventArgs.Empty);
            }
        }

        [ScriptableMember]
        public void OnWindowFocus()
        {
            if (WindowFocus != null)
            {
                WindowFocus(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Private Methods

        // Inserts some JavaScript files as embedded resources.
        private void InsertScripts()
        {
            // Any failure in either injection step surfaces as one Exception, with the original
            // error kept as its InnerException.
            try
            {
                // 1. Add scripts (jsorg.js)
                HtmlElement script = null;
                StreamResourceInfo resource;
                // The relative "VkApi;component/..." URI reads jsorg.js embedded in the VkApi
                // assembly.
                resource = Application.GetResourceStream(new Uri("VkApi;component/Scripts/jsorg.js", UriKind.Relative));
                using StreamReader reader = new StreamReader(resource.Stream);
                // The reader, declared with using, stays open until the try block ends, after both
                // scripts are appended.
                script = HtmlPage.Document.CreateElement("script");
                script.SetProperty("type", "text/javascript");
                // Setting the text property puts the source inline, so the script element needs no
                // separate src request.
                script.SetProperty("text", reader.ReadToEnd());
                // Appended to the document root element, after which the browser runs the inline
                // script.
                HtmlPage.Document.DocumentElement.AppendChild(script);

                // 2. Add scripts (ScriptableFuncs.js)
                resource = Application.GetResourceStream(new Uri("VkApi;component/Scripts/ScriptableFuncs.js", UriKind.Relative));
                using StreamReader funcsReader = new StreamReader(resource.Stream);
                script = HtmlPage.Document.CreateElement("script");
                script.SetProperty("type", "text/javascript");
                script.SetProperty("text",
                                   funcsReader.ReadToEnd().Replace("{0}", _objectID));
                // string.Replace changes every literal "{0}" and leaves other braces in the
                // JavaScript alone, whereas String.Format would treat each brace as a format item;
                // for example, with the ID "slCtl", each "{0}" becomes "slCtl".
                HtmlPage.Document.DocumentElement.AppendChild(script);
            }
            catch (Exception ex)
            {
                // Wraps the cause so callers see one message while the original error stays
                // available.
                throw new Exception("Failed to create init script!", ex);
            }
        }

        /// <summary>
        /// Uses the same injection steps as InsertScripts for VkBackup.js, but performs no "{0}"
        /// substitution and has no try/catch, so a missing resource or DOM error propagates
        /// unwrapped.
        /// </summary>
        internal void InsertBackupVK()
        {
            StreamResourceInfo resource;
            resource = Application.GetResourceStream(new Uri("VkApi;component/Scripts/VkBackup.js", UriKind.Relative));
            using StreamReader reader = new StreamReader(resource.Stream);
            HtmlElement script = HtmlPage.Document.CreateElement("script");
            script.SetProperty("type", "text/javascript");
            script.SetProperty("text", reader.ReadToEnd());
            HtmlPage.Document.DocumentElement.AppendChild(script);
        }

        #endregion
    }
}
