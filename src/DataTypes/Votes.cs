/*
 * Holds a count alongside an array of Vote items.
 */
namespace VkApi.DataTypes
{
    public class Votes
    {
        public int count;
        public Vote[] vote;
    }
}
