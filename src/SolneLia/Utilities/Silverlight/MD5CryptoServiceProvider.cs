/*
 * Subclass of MD5 that adds only an empty public parameterless constructor.
 */
using System.Security;

namespace SolneLia.Utilities.Silverlight
{
    public class MD5CryptoServiceProvider : MD5
    {
        public MD5CryptoServiceProvider()
        {

        }
    }
}
