/*
 * Two plain data classes: a place type with an int id, a title and an icon, and a message with the
 * sender's long id, the sender's name, a time string and the text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class PlaceType
    {
        public int tid;
        public string title;
        public string icon;        
    }

    public class MessageInfo
    {
        public long user_id;
        public string time;
        public string user_name;
        public string message;
    }
    
}
