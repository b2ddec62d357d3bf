/*
 * Converts text to and from Base64 through UTF-8 bytes, so DecodeString(EncodeString(s)) gives
 * back s; for example, "hi" encodes to "aGk=".
 */
using System;
using System.Text;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public class Base64Helper
    {
        public static string EncodeString(string input)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(input));
        }

        public static string DecodeString(string input)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(input));
        }
    }
}
