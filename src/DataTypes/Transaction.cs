/*
 * Transaction record holding id, uid_from, uid_to, a long votes count and a string date.
 */
namespace VkApi.DataTypes
{
    public class Transaction
    {
        public long id;
        public long uid_from;
        public long uid_to;
        public long votes;
        public string date;
    }
}
