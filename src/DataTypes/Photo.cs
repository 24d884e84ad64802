/*
 * Photo record holding ids, a long created value, and src strings in small, normal, big, xbig and
 * xxbig sizes.
 */
namespace VkApi.DataTypes
{
    public class Photo
    {
        public long pid;
        public long aid;
        public long owner_id;
        public string src;
        public string src_small;
        public string src_big;
        public long created;
        public string src_xbig;
        public string src_xxbig;
    }
}
