using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    /// <summary>
    /// Member names are kept lowercase and spelled as Profile's field names.
    /// </summary>
    [Flags]
    public enum ProfileFields: long
	{
 		uid,
		first_name,
		last_name,
		nickname,
		sex,
		bdate,
		city,
		country,
		timezone,
		photo,
		photo_medium,
		photo_big,
		has_mobile,
		rate,
		contacts,
		education,
		photo_rec,
		online,
		lists,
		domain,
		home_phone,
        mobile_phone,
		university,
		university_name,
		faculty,
		faculty_name,
		graduation,
    }
	
    /// <summary>
    /// Public fields named as JSON keys. The parser fills them by name, so renaming a field breaks
    /// filling it.
    /// </summary>
    public class Profile
    {
        public int uid;
        public string first_name;
        public string last_name;
        public string nickname;
        public string sex;
        public string bdate;
        public string city;
        public string country;
        public string timezone;
        public string photo;
        public string photo_medium;
        public string photo_big;
        public bool has_mobile;
        public string rate;
        public string mobile_phone;
        public string home_phone;
        public string university;
        public string university_name;
        public string faculty;
        public string faculty_name;
        public string graduation;
    }

    /// <summary>
    /// Coordinates are held as int. The longtitude spelling must stay as it is to match the key.
    /// </summary>
    public class SearchedPlace
    {
        public long place_id;
        public string title;
        public int latitude;
        public int longtitude;
        public int type;
        public string icon; 
        public string address;
        public int distance;
    }
}
