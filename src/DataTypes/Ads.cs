/*
 * String-only holder for an ad's title, description, photo and link.
 */
namespace VkApi.DataTypes
{
    public class Ads
    {
        public string title { get; set; }
        public string description { get; set; }
        public string photo { get; set; }
        public string link { get; set; }
    }
}
