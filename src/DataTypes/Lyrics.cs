/*
 * Lyrics record pairing a long lyrics_id with its text.
 */
namespace VkApi.DataTypes
{
    public class Lyrics
    {
        public long lyrics_id { get; set; }
        public string text { get; set; }
    }
}
