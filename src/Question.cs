/*
 * Plain data holder for a question, declared in the VkApi namespace rather than DataTypes. It
 * holds long ids, an int type, the text and answer count, the last poster's id, name and date, and
 * the author's date, name, photo and an int online value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi
{
    public class Question
    {
        public long qid;
        public long uid;
        public int type;
        public string text; 
        public long answers_num;
        public long last_poster_id;
        public string last_poster_name;
        public string last_poster_date;
        public string date;
        public string name;
        public string photo;
        public int online;
    }
}
