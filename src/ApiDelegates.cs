using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using VkApi.DataTypes;

namespace VkApi
{
    /// <summary>
    /// Обработчик получения данных запроса
    /// </summary>
    /// <param name="requestID">Уникальный идентификатор запроса</param>
    /// <param name="jsonData">Данные в формате Json</param>
    public delegate void ApiResponse_Handler(long requestID, string jsonData);

    /// <summary>
    /// Обработчик предварительной обработки данных Json
    /// </summary>
    /// <param name="json">Данные в формате Json</param>
    /// <returns>Обработанные данных в формате Json</returns>
    public delegate string CallbackJsonPreprocess_Handler(string json);

    /// <summary>
    /// Обработчик получения ответа на запрос к API
    /// </summary>
    /// <param name="response">Объект Response, содержащий десериализованный объект T</param>
    public delegate void ApiCallback<T>(Response<T> response);
}
