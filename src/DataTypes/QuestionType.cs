/*
 * Plain data holder for a question type: an int id and its name.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class QuestionType
    {
        public int tid;
        public string name;
    }
}
