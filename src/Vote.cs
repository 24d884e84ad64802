using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi
{
    public class Vote
    {
        public long vid;
        public long voter_id;
        /// <summary>
        /// Kept as the raw string from the reply; nothing here parses it.
        /// </summary>
        public string date;
        public string name;
        public string photo;
        public int online;
    }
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

    public class Votes
    {
        public int count;
        /// <summary>
        /// Holds the votes as received; count is a separate field, so nothing here ties it to this
        /// array's length.
        /// </summary>
        public Vote[] vote;
    }

    public class QuestionType
    {
        public int tid;
        public string name;
    }
}
