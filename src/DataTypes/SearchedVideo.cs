/*
 * Video search result where duration and date are long, unlike the int duration in Video.
 */
namespace VkApi.DataTypes
{
    public class SearchedVideo
    {
        public long id;
        public string title;
        public string description;
        public long owner_id;
        public long duration;
        public long date;
    }
}
