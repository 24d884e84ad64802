/*
 * Pair of two string properties, used by ErrorData.request_params.
 */
namespace VkApi.DataTypes
{
    public class ParamKeyValue
    {
        public string key { get; set; }
        public string value { get; set; }
    }
}
