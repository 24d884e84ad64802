/*
 * City search result holding an integer cid and a name string.
 */
namespace VkApi.DataTypes
{
    public class SearchedCity
    {
        public int cid;
        public string name;
    }
}
