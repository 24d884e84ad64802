/*
 * City record pairing an integer cid with a title string.
 */
namespace VkApi.DataTypes
{
    public class CityType
    {
        public int cid;
        public string title;
    }
}
