/*
 * Holds a callback typed only as Delegate, so its real signature must be known to invoke it,
 * together with a handler that takes Json text and returns processed Json text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi
{
    public class CallbackData
    {
        public Delegate Callback { get; set; }
        public CallbackJsonPreprocess_Handler CallbackJsonPreprocess { get; set; }
    }
}
