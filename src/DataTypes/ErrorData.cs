/*
 * Error record holding an int code, a message, and request parameters as ParamKeyValue pairs.
 */
namespace VkApi.DataTypes
{
    public class ErrorData
    {
        public int error_code { get; set; }
        public string error_msg { get; set; }
        public ParamKeyValue[] request_params { get; set; }
    }
}
