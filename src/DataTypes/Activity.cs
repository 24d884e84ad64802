/*
 * Two plain data classes: a country with an int id and a title, and an activity entry with an id,
 * a long time and its text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class CountryType
    {
        public int cid;
        public string title;
    }

    public class Activity
    {
        public int id { get; set; }
        public long time { get; set; }
        public string activity { get; set; }
    }
}
