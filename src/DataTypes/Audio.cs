/*
 * Plain data holder for an audio record, built on auto-properties; duration and lyrics_id are
 * ints, so a missing value reads as 0.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class Audio
    {
        public int aid { get; set; }
        public int owner_id { get; set; }
        public string artist { get; set; }
        public string title { get; set; }
        public int duration { get; set; }
        public string url { get; set; }
        public int lyrics_id { get; set; }
    }
}
