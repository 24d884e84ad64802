/*
 * Flags enum on a long base; each member is a distinct power of two from 1 to 32, so several can
 * be combined with bitwise OR.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    [Flags]
    public enum  NameCasesFields :long
    {
 	    nom = 1,
        gen = 2,
        dat = 4,
        acc = 8,
        ins = 16,
        abl = 32
    }
}
