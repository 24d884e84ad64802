/*
 * Extended user record: a long user_id, user_name, an int user_sex, and user_bdate, user_city and
 * user_photo as strings.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class UserInfoEx
    {
        public long user_id;
        public string user_name;
        public int  user_sex;
        public string user_bdate;
        public string user_city;
        public string user_photo;
    }
}
