/*
 * Plain data holder for a notification: long ids for the notice and its app, a date string and the
 * message text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class SMSNotification
    {
        public long id;
        public long app_id;
        public string date;
        public string message;
    }
}
