/*
 * Plain data holder for a video: long id, owner id, duration and date, plus description, title and
 * thumb strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class UserVideo
    {
        public long id;
        public string description;
        public string title;
        public long owner_id;
        public long duration;
        public long date;
        public string thumb;
    }
}
