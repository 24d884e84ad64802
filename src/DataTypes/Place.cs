/*
 * Plain data holder for a place; latitude and longtitude are stored as int, and type, country and
 * city are int values, while the created and updated times are strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class Place
    {
        public long pid;
        public string title;
        public int latitude;
        public int longtitude;
        public string created;
        public int checkins;
        public string updated;
        public int type;
        public int country;
        public int city;
        public string address;
    }
}
