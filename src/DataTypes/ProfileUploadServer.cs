/*
 * Holds a single upload_url string as a public field, unlike the property-based audio variant.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class ProfileUploadServer
    {
        public string upload_url;
    }
}
