/*
 * Plain data holder for a vote: long vid and voter ids, date, name and photo strings, and an int
 * online value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class Vote
    {
        public long  vid;
        public long voter_id;
        public string date;
        public string name;
        public string photo;
        public int online;

    }
}
