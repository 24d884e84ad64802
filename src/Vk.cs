using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace VkApi
{
    /// <summary>
    /// Обработчик события отказа инициализации
    /// </summary>
    public delegate void VkInitFailed_Handler(object sender, VkInitFailedEventArgs e);

    /// <summary>
    /// Класс, инкапсулирующий основные функциональные части VK
    /// </summary>
    public class Vk
    {
        /// <summary>
        /// Created eagerly when the type is first used, so launch parameters are parsed before any
        /// Initialize call.
        /// </summary>
        private static Vk _instance = new Vk();

        /// <summary>
        /// Обработчик события успешной инициализации
        /// </summary>
        public event EventHandler VkInitSucceeded;

        /// <summary>
        /// Обработчик события отказа инизиализации VK
        /// </summary>
        public event VkInitFailed_Handler VkInitFailed;

        private string _objectID;
        private long _appId;
        private string _secret;
        private long _viewerID;
        private bool _isTestMode;
        private ScriptObject _vk;
        private VkScriptable _vkScriptable;
        private VkExternal _vkExternal;
        private VkApi _vkApi;
        private bool _apiInitialized;
        private bool _initOkPending;
        private bool _xdConnectionInitialized;
        private InitialParameters _parameters;
        
        /// <summary>
        /// Параметры запуска приложения, полученные от VK
        /// </summary>
        public InitialParameters Parameters { get { return _parameters; } }

        /// <summary>
        /// Взаимодействие с внешней (по отношению к приложению) частью VK
        /// </summary>
        public VkExternal External
        {
            get
            {
                // Set as soon as the page init function has run, whether or not the Api part was
                // built.
                if (!_xdConnectionInitialized)
                {
                    throw new NotInitializedException("External functions failed during initialization!");
                }
                return _vkExternal;
            }
        }

        /// <summary>
        /// Взаимодействие с сервером API
        /// </summary>
        public VkApi Api
        {
            get
            {
                if (!_apiInitialized)
                {
                    throw new NotInitializedException();
                }
                return _vkApi;
            }
        }

        /// <summary>
        /// Singleton объект экземпляра класса
        /// </summary>
        public static Vk Instance 
        {
            get
            {
                return _instance;
            }
        }

        private readonly object _syncRoot = new object();

        /// <summary>
        /// Обработка параметров запуска приложения
        /// </summary>
        protected Vk()
        {
            _parameters = new InitialParameters();
        }

        /// <summary>
        /// Инициализация доступа к свойствам и методам VK API
        /// </summary>
        /// <param name="objectID">Идентификатор контрола, хостящего приложение</param>
        /// <param name="appID">Идентификатор приложения</param>
        /// <param name="secret">Защитный ключ приложения</param>
        /// <param name="viewerID">Идентификатор пользователя, открывшего приложение</param>
        /// <param name="isTestMode">Режим работы приложения</param>
        public void Initialize(string objectID, long appID, string secret, long viewerID, bool isTestMode)
        {
            // The lock and the _apiInitialized check make calls after one full success do nothing.
            // A failed attempt leaves the flag false, so Initialize can be called again.
            lock (_syncRoot)
            {
                if (_apiInitialized) return;

                try
                {
                    _objectID = objectID;
                    _appId = appID;
                    _secret = secret;
                    _viewerID = viewerID;
                    _isTestMode = isTestMode;

                    // Handlers are attached before the page function runs, so a success or failure
                    // the script reports during that call is not missed.
                    _vkScriptable = new VkScriptable(_objectID);
                    _vkScriptable.InitOk += VkScriptable_InitOk;
                    _vkScriptable.InitFailed += VkScriptable_InitFailed;
                    ScriptObject initVkFunc = HtmlPage.Window.GetProperty("VkApi_InitVK") as ScriptObject;
                    if (initVkFunc == null)
                        throw new Exception("VK Init function not found.");

                    // If the page init function throws, a backup script is inserted and the
                    // function is called once more. A second throw goes to the outer catch and
                    // raises VkInitFailed.
                    try
                    {
                        initVkFunc.InvokeSelf();
                        _xdConnectionInitialized = true;
                        Trace.WriteLine("Vk: VK Init function succeeded");
                    }
                    catch 
                    {
                        Trace.WriteLine("Vk: VK Init function failed! Start backup init...");
                        _vkScriptable.InsertBackupVK();
                        initVkFunc.InvokeSelf();
                        _xdConnectionInitialized = true;
                        Trace.WriteLine("Vk: Backup VK Init succeeded");
                    }

                    // The VK script object may appear only after init has run, so it is polled
                    // rather than read once.
                    _vk = TryGetVkObject();
                    if (_vk == null)
                        throw new Exception("VK js object not found.");

                    _vkExternal = new VkExternal(_vk, _vkScriptable);
                    _vkApi = new VkApi(_vkScriptable, _appId, _secret, _viewerID, _isTestMode);
                    // Set last, so Api is only handed out after both the External and Api objects
                    // were built.
                    _apiInitialized = true;
                    // A success the script reported during the init function call is raised now.
                    if (_initOkPending) OnVkInitSucceeded();
                }
                catch (Exception ex)
                {
                    // Failures are reported through VkInitFailed, not rethrown. Callers must
                    // subscribe before calling Initialize to see them.
                    OnVkInitFailed(ex);
                }
            }
        }

        /// <summary>
        /// Success is signalled by the page script's callback, not by Initialize returning.
        /// Reported before Api is set, it is kept until Initialize sets it.
        /// </summary>
        private void VkScriptable_InitOk(object sender, EventArgs e)
        {
            if (!_apiInitialized) { _initOkPending = true; return; }
            OnVkInitSucceeded();
        }

        private void VkScriptable_InitFailed(object sender, EventArgs e)
        {
            OnVkInitFailed(new Exception("Vk initialization script failed"));
        }

        private void OnVkInitFailed(Exception ex)
        {
            if (VkInitFailed != null)
            {
                VkInitFailed(this, new VkInitFailedEventArgs(ex));
            }
        }

        private void OnVkInitSucceeded()
        {
            if (VkInitSucceeded != null)
            {
                VkInitSucceeded(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Tries up to 25 times with 200 ms pauses, about 5 seconds at most, blocking the calling
        /// thread. Returns null if VK never shows up.
        /// </summary>
        private ScriptObject TryGetVkObject()
        {
            ScriptObject vkObject = null;
            int attempts = 25;

            for (int i = 0; i < attempts; i++)
            {
                vkObject = HtmlPage.Window.GetProperty("VK") as ScriptObject;
                if (vkObject != null)
                    break;
                System.Threading.Thread.Sleep(200);
            }

            return vkObject;
        }

    }
}
