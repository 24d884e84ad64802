/*
 * Generic envelope with a settable response property of type T next to a settable ErrorData error
 * property.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    public class RawResponse<T>
    {
        public T response { get; set; }
        public ErrorData error { get; set; }
    }
}
