using System;
using System.Text;

namespace SolneLia.Utilities.Silverlight
{
    /// <summary>
    /// MD5 hashing of text, as used for request signatures.
    /// </summary>
    public class MD5
    {
        /// <summary>
        /// Returns the lowercase hex MD5 of the text's UTF-8 bytes.
        /// </summary>
        public static string GetMd5String(string text)
        {
            return Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text)));
        }
    }
}
