/*
 * Comment record of public fields, where the ids and reply_to are long and date is a string.
 */
namespace VkApi.DataTypes
{
    public class CommentEx
    {
        public long id;
        public long uid;
        public long nid;
        public long oid;
        public string date;
        public string message;
        public long reply_to;
    }
}
