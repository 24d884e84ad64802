/*
 * Plain data holder for a history entry: a long id, its text and a long created value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class ActivityHistory
    {
        public long id;
        public string text;
        public long created;
    }    
}
