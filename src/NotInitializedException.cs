using System;

namespace VkApi
{
    /// <summary>
    /// Исключение, возникающее при попытке обращения к свойствам VK API до вызова Vk.Initialize()
    /// </summary>
    public class NotInitializedException : Exception
    {
        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public NotInitializedException()
            :base("Vk is not initialized! Please execute 'Initialize' method before accessing any properties/methods.")
        { }

        /// <summary>
        /// Конструктор с указанием сообщения
        /// </summary>
        /// <param name="message">Текст сообщения</param>
        public NotInitializedException(string message)
            : base(message)
        { }
    }
}
