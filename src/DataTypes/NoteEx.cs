/*
 * Plain data holder for a note: a note id, an owner id, the text in two forms, a date string, two
 * comment counts, and int privacy, comment_privacy and can_comment values.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class NoteEx
    {
        public long nid;
        public long uid;
        public string title;
        public string text; 
        public string text_wiki; 
        public string date;
        public int ncom;
        public int read_ncom;
        public int privacy;
        public int comment_privacy; 
        public int can_comment;
   }
}
