/*
 * Plain data holder for a group with an int id, name and photo; is_closed is kept as a string, not
 * a bool.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class GroupInfo
    {
        public int gid;
        public string name;
        public string photo;
        public string is_closed;
    }
}
