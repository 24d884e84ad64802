/*
 * Exception that carries only a caller-supplied message; with no parameterless constructor, a
 * message must always be given.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi
{
    public class SynchronizationObjectException : Exception
    {
        public SynchronizationObjectException(string message) 
            : base(message) 
        { }
    }
}
