/*
 * Plain holder of an integer uid, a long timestamp and text.
 */
namespace VkApi.DataTypes
{
    public class ActivityNews
    {
        public int uid;
        public long timestamp;
        public string text;
    }
}
