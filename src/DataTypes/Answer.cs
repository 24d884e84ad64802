/*
 * Answer record holding ids, text, num and date, then name, photo and online fields.
 */
namespace VkApi.DataTypes
{
    public class Answer
    {
        public long aid;
        public long qid;
        public long uid;
        public string text;
        public long num;
        public string date;

        public string name;
        public string photo;
        public int online;
    }
}
