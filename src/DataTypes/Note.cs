/*
 * Note record with ids, title, text, a string date and two int counters.
 */
namespace VkApi.DataTypes
{
    public class Note
    {
        public long nid;
        public long uid;
        public string title;
        public string text;
        public string date;
        public int ncom;
        public int read_ncom;
    }
}
