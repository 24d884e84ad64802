/*
 * Plain data holder for a comment: long ids for the comment and its sender, a long date and the
 * message text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class Comment
    {
        public long cid;
        public long from_id;
        public long date;
        public string message;

   }

    
}
