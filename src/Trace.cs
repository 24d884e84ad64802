/*
 * Static trace hook. WriteLine turns an object into text with ToString and raises TraceNewLine,
 * doing nothing when the object is null or nothing has subscribed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi
{
    public delegate void TraceNewLine_Handler(string text);

    public static class Trace
    {
        public static event TraceNewLine_Handler TraceNewLine;

        public static void WriteLine(object o)
        {
            if (o == null) return;
            if (TraceNewLine != null)
            {
                TraceNewLine(o.ToString());
            }
        }
    }
}
