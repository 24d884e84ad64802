/*
 * Minimal user record: a long id and a user name string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class UserInfo
    {
        public long id;
        public string user_name;  
    }
   
}
