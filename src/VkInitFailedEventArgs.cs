/*
 * Wraps the exception behind a failed initialization for the handlers of the failure event; its
 * setter is protected, so only the constructor or a subclass sets it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi
{
    public class VkInitFailedEventArgs
    {
        public Exception Exception { get; protected set; }
        public VkInitFailedEventArgs(Exception ex)
        {
            Exception = ex;
        }
    }
}
