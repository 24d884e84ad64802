/*
 * Friend record of public fields covering name, contact, photos, location and education;
 * birthdate, city, country and timezone are strings, and sex and online are int.
 */
namespace VkApi.DataTypes
{
    public class Friend
    {
        public long uid;
        public string first_name;
        public string last_name;
        public string nickname;
        public int sex;
        public string birthdate;
        public string city;
        public string country;
        public string timezone;
        public string photo;
        public string photo_medium;
        public string photo_big;
        public int online;
        public string home_phone;
        public string mobile_phone;
        public long university;
        public string university_name;
        public long faculty;
        public string faculty_name;
        public string graduation;
        /// <summary>
        /// Typed as object[], so the element type is not fixed by this class.
        /// </summary>
        public object[] lists;
    }
}
