/*
 * Plain data holder that pairs a post hash string with a photo source string.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class ProfilePost
    {
        public string post_hash;
        public string photo_src;
        
    }
}
