/*
 * Carries the result of one request: its id, the raw Json text, and either the decoded data or an
 * error. The constructor used decides which. The data constructor leaves IsError false and Error
 * null, while the error constructor sets IsError true and leaves ResponseData at its default.
 * Setters are protected, so values change only here or in subclasses.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class Response<T>
    {
        public long ResponseID { get; protected set; }
        public T ResponseData { get; protected set; }
        public string RawJson { get; protected set; }

        public bool IsError { get; protected set; }
        public ErrorData Error { get; protected set; }

        public Response(long responseID, T responseData, string rawJson)
        {
            ResponseID = responseID;
            ResponseData = responseData;
            RawJson = rawJson;
        }

        public Response(long responseID, ErrorData error, string rawJson)
        {
            ResponseID = responseID;
            IsError = true;
            Error = error;
            RawJson = rawJson;
        }
    }
}
