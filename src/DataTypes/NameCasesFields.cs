using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace VkApi.DataTypes
{
    /// <summary>
    /// Member names match the short case names sent to the API.
    /// </summary>
    [Flags]
    public enum  NameCasesFields :long
    {
 	    nom,
        gen,
        dat,
        acc,
        ins,
        abl
    }
}
