/*
 * Plain data holder for a tag: long ids for the user, the tag and its placer, a tagged name, a
 * long date and a long viewed value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class Tag
    {
        public long uid;
        public long tag_id;
        public long placer_id;
        public string tagged_name;
        public long date;
        public long viewed;
    }
}
