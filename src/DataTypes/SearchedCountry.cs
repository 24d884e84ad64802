/*
 * Country search result holding an integer cid and a name string.
 */
namespace VkApi.DataTypes
{
    public class SearchedCountry
    {
        public int cid;
        public string name;
    }
}
