/*
 * Holds one string property, upload_url, giving the target address for an audio upload.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class AudioUploadServer
    {
        public string upload_url { get; set; }
    }
}
