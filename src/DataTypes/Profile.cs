/*
 * Declares a flags enum for choosing profile fields, plus two data classes: a user profile and a
 * place returned by a search. ProfileFields has 27 members, each a successive power of two from 1
 * up to 67108864. A selection is therefore the bitwise OR of its members and is held in a long.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    [Flags]
    public enum ProfileFields: long
	{
 		/// <summary>
 		/// Example of a combined selection: uid | first_name | photo gives 1 + 2 + 512 = 515.
 		/// </summary>
 		uid = 1,
		first_name = 2,
		last_name = 4,
		nickname = 8,
		sex = 16,
		bdate = 32,
		city = 64,
		country = 128,
		timezone = 256,
		photo = 512,
		photo_medium = 1024,
		photo_big = 2048,
		has_mobile = 4096,
		rate = 8192,
		contacts = 16384,
		education = 32768,
		photo_rec = 65536,
		online = 131072,
		lists = 262144,
		domain = 524288,
		home_phone = 1048576,
        mobile_phone = 2097152,
		university = 4194304,
		university_name = 8388608,
		faculty = 16777216,
		faculty_name = 33554432,
		graduation = 67108864,
    }
	
    /// <summary>
    /// Profile has no field for the contacts, education, photo_rec, online, lists or domain flags.
    /// uid is an int and has_mobile a bool, while every other value is a string.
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
    /// SearchedPlace holds an int distance, int coordinates and an int type beside its long
    /// place_id and its strings.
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
