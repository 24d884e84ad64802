/*
 * Plain data holders with public fields and no logic: two user records and two offer records,
 * sharing uid, name, photo, date, age and city fields, with dates kept as strings.
 */
namespace VkApi
{
    /// <summary>
    /// Same fields as InboundUser plus message.
    /// </summary>
    public class OutboundUser
    {
		public long uid;
		public string name;
		public string photo;
        public string date;
        public int viewed;
        public string message;
        public int age;
        public long city_id;
        public string city_name;
    }
    
    public class InboundUser
    {
		public long uid;
		public string name;
		public string photo;
        public string date;
        public int viewed;
        public int age;
        public long city_id;
        public string city_name;
    }
    
    public class Offer
    {
        public long uid;
        public string message;
        public int active;
    }
    
    /// <summary>
    /// Offer's uid and message plus profile fields, with online in place of active.
    /// </summary>
    public class OfferEx
    {
        public long uid;
		public string name;
		public string photo;
        public string date;
        public string message;
        public int age;
        public int online;
        public long city_id;
        public string city_name;

    }
}
