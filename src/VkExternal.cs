using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using VkApi.DataTypes;
using System.Windows.Browser;

namespace VkApi
{
    public delegate void BalanceChanged_Handler(int balance);
    public delegate void SettingsChanged_Handler(UserSettings settings);

    /// <summary>
    /// Wraps the page's External object. Each method forwards its arguments unchanged to the script
    /// function of the same name.
    /// </summary>
    public class VkExternal
    {
        private ScriptObject _external;
        private VkScriptable _vkScriptable;

        /// <summary>
        /// Обработчик события окончания установки приложения
        /// </summary>
        public event EventHandler ApplicationAdded;

        /// <summary>
        /// Обработчик события изменения настроек приложения
        /// </summary>
        public event SettingsChanged_Handler SettingsChanged;

        /// <summary>
        /// Обработчик события изменения количества голосов на счету пользователя
        /// </summary>
        public event BalanceChanged_Handler BalanceChanged;

        /// <summary>
        /// Обработчик события потери фокуса  окном
        /// </summary>
        public event EventHandler WindowBlur;

        /// <summary>
        /// Обработчик события получения фокуса окном
        /// </summary>
        public event EventHandler WindowFocus;

        /// <summary>
        /// Throws if the VK object has no External property. It subscribes to the scriptable events
        /// once, for the whole life of this object.
        /// </summary>
        internal VkExternal(ScriptObject vk, VkScriptable vkScriptable)
        {
            _external = vk.GetProperty("External") as ScriptObject;
            if (_external == null)
                throw new Exception("VkExternal: External object not found.");

            _vkScriptable = vkScriptable;

            _vkScriptable.ApplicationAdded += VkScriptable_ApplicationAdded;
            _vkScriptable.BalanceChanged += VkScriptable_BalanceChanged;
            _vkScriptable.SettingsChanged += VkScriptable_SettingsChanged;
            _vkScriptable.WindowBlur += VkScriptable_WindowBlur;
            _vkScriptable.WindowFocus += VkScriptable_WindowFocus;
        }

        /// <summary>
        /// Отображение диалогового окна установки приложения для текущего пользователя
        /// </summary>
        public void ShowInstallBox()
        {
            // Calls the page script synchronously. Any script error surfaces here as an exception.
            _external.Invoke("showInstallBox");
        }

        /// <summary>
        /// Показ диалогового окна с настройками для текущего приложения
        /// </summary>
        public void ShowSettingsBox()
        {
            // Passes 0, the empty mask, as the settings argument.
            _external.Invoke("showSettingsBox", (int)UserSettings.None);
        }

        /// <summary>
        /// Показ диалогового окна с настройками для текущего приложения
        /// </summary>
        /// <param name="userSettings">Битовая маска настроек, устанавливаемых в диалоге</param>
        public void ShowSettingsBox(UserSettings userSettings)
        {
            // The mask is sent as a plain int. For example, FriendsAccess | PhotosAccess sends 6.
            _external.Invoke("showSettingsBox", (int)userSettings);
        }

        /// <summary>
        /// Показ диалогового окна с приглашением оплаты для текущего пользователя
        /// </summary>
        public void ShowPaymentBox()
        {
            // Sends 0 as the vote count.
            _external.Invoke("showPaymentBox", 0);
        }

        /// <summary>
        /// Показ диалогового окна с приглашением оплаты для текущего пользователя
        /// </summary>
        public void ShowPaymentBox(int votes)
        {
            // The vote count is passed through without range checks.
            _external.Invoke("showPaymentBox", votes);
        }

        /// <summary>
        /// Установка нового заголовка веб-страницы, в которую внедрено приложение
        /// </summary>
        public void SetTitle(string title)
        {
            _external.Invoke("setTitle", title);
        }

        /// <summary>
        /// Opens the page's invite dialog for the current application.
        /// </summary>
        public void ShowInviteBox()
        {
            _external.Invoke("showInviteBox");
        }

        /// <summary>
        /// The argument is handed to the script as is, with no conversion.
        /// </summary>
        public void ShowMerchantPaymentBox(object param1)
        {
            _external.Invoke("showMerchantPaymentBox", param1);
        }

        public void SaveWallPost(string hash)
        {
            _external.Invoke("saveWallPost", hash);
        }

        /// <summary>
        /// fire_event is passed straight through to the page function.
        /// </summary>
        public void SetLocation(string location, bool fire_event)
        {
            _external.Invoke("setLocation", location, fire_event);
        }

        /// <summary>
        /// Both values go unchanged to the page's scrollWindow.
        /// </summary>
        public void ScrollWindow(int top, int speed)
        {
            _external.Invoke("scrollWindow", top, speed);
        }

        /// <summary>
        /// Width and height go unchanged to the page's resizeWindow.
        /// </summary>
        public void ResizeWindow(int width, int height)
        {
            _external.Invoke("resizeWindow", width, height);
        }

        #region VkScriptable event handlers

        /// <summary>
        /// Each handler below re-raises the scriptable event with this object as sender. With no
        /// subscribers, nothing happens.
        /// </summary>
        private void VkScriptable_WindowFocus(object sender, EventArgs e)
        {
            if (WindowFocus != null)
                WindowFocus(this, EventArgs.Empty);
        }

        private void VkScriptable_WindowBlur(object sender, EventArgs e)
        {
            if (WindowBlur != null)
                WindowBlur(this, EventArgs.Empty);
        }

        /// <summary>
        /// Settings arrive already as a mask and are passed on unchanged.
        /// </summary>
        private void VkScriptable_SettingsChanged(UserSettings settings)
        {
            if (SettingsChanged != null)
                SettingsChanged(settings);
        }

        private void VkScriptable_BalanceChanged(int balance)
        {
            if (BalanceChanged != null)
                BalanceChanged(balance);
        }

        private void VkScriptable_ApplicationAdded(object sender, EventArgs e)
        {
            if (ApplicationAdded != null)
                ApplicationAdded(this, EventArgs.Empty);
        }

        #endregion
    }
}
