using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using VkApi.DataTypes;

namespace VkApi
{
    /// <summary>
    /// Параметры запуска приложения, полученные от VK
    /// </summary>
	public class InitialParameters
	{
        private Dictionary<string, string> _urlparams;
        
        /// <summary>
        /// Идентификатор приложения
        /// </summary>
        public int ApplicationID { get; protected set; }
        /// <summary>
        /// Настройки приложения
        /// </summary>
        public UserSettings ApplicationSettings { get; protected set; }
        /// <summary>
        /// Идентификатор пользователя, который запустил приложение
        /// </summary>
        public int ViewerID { get; protected set; }
        /// <summary>
        /// vk.com   : при запуске для друзей – 1; для авторизованных пользователей – 2
        /// vkontakte: ??? – 4; для друзей – 3; для авторизованных пользователей – 4
        /// </summary>
        public int ViewerType { get; protected set; }
        /// <summary>
        /// Владелец страницы
        /// </summary>
        public int UserID { get; protected set; }
        public int GroupID { get; protected set; }
        /// <summary>
        /// Признак того, что приложение запущено ВКонтакте
        /// </summary>
        public bool IsApplicationUser { get; protected set; }
        /// <summary>
        /// Хеш авторизации
        /// </summary>
        public string AuthKey { get; protected set; }
        /// <summary>
        /// ID языка
        /// </summary>
        public int Language { get; protected set; }
        /// <summary>
        /// Родительский ID языка
        /// </summary>
        public int ParentLanguage { get; protected set; }
        /// <summary>
        /// Источник запуска приложения
        /// </summary>
        public string Referrer { get; protected set; }
        /// <summary>
        /// Не известно (?)
        /// </summary>
        public string LcName { get; protected set; }

        /// <summary>
        /// Default parameters constructor
        /// </summary>
        public InitialParameters()
        {
            // Launch parameters come from the host page's query string. Every property below is
            // read once here and never refreshed.
            _urlparams = HtmlPage.Document.QueryString as Dictionary<string, string>;

            ApplicationID = GetIntValue("api_id");
            // The raw integer is cast straight to the bit mask, so any bits the enum does not name
            // are kept as they are.
            ApplicationSettings = (UserSettings)GetIntValue("api_settings");
            ViewerID = GetIntValue("viewer_id");
            ViewerType = GetIntValue("viewer_type");
            UserID = GetIntValue("user_id");
            GroupID = GetIntValue("group_id");
            // Only the exact value 1 counts. A missing parameter or any other number gives false.
            IsApplicationUser = (GetIntValue("is_app_user") == 1);
            // Missing string parameters become an empty string rather than null.
            AuthKey = _urlparams.ContainsKey("auth_key") ? _urlparams["auth_key"] : "";
            Language = GetIntValue("language");
            ParentLanguage = GetIntValue("parent_language");
            Referrer = _urlparams.ContainsKey("referrer") ? _urlparams["referrer"] : "";
            LcName = _urlparams.ContainsKey("lc_name") ? (_urlparams["lc_name"]) : "";
        }

        /// <summary>
        /// Returns 0 both when the parameter is absent and when its text is not a valid int, so
        /// callers cannot tell the two apart. For example, "api_id=abc" and no api_id at all both
        /// give 0.
        /// </summary>
        private int GetIntValue(string name)
        {
            int result = 0;
            if (!_urlparams.ContainsKey(name))
                return 0;

            int.TryParse(_urlparams[name], out result);
            
            return result;
        }

	}
}
