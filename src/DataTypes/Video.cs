/*
 * Video record holding ids, title, description, an int duration, link, image and a long date.
 */
namespace VkApi.DataTypes
{
    public class Video
    {
        public long vid;
        public long owner_id;
        public string title;
        public string description;
        public int duration;
        public string link;
        public string image;
        public long date;
    }
}
