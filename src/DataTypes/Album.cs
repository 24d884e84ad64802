/*
 * Album record built from auto-properties, where the ids and the created and updated values are
 * long, while size and privacy are int.
 */
namespace VkApi.DataTypes
{
    public class Album
    {
        public long aid { get; set; }
        public long thumb_id { get; set; }
        public long owner_id { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public long created { get; set; }
        public long updated { get; set; }
        public int size { get; set; }
        public int privacy { get; set; }

    }
}
