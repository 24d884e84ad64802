/*
 * Three small data holders: a profile photo's hash and source strings, a pair of long key and
 * value, and a user's score with the user's id and name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class ProfilePhoto
    {
        public string photo_hash;
        public string photo_src;

    }
    public class VarInfo
    {
        public long key;
        public long value;

    }
    public class ScoreInfo
    {
        public long score;
        public long user_id;
        public string user_name;

    }
}
