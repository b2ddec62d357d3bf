/*
 * Renders a byte array as lowercase hex, two digits per byte, so { 0x0A, 0xFF } becomes "0aff" and
 * an empty array gives an empty string.
 */
using System;
using System.Globalization;
using System.Text;

namespace SelneTro.Logging.Utility
{
    public static class ByteArrayExtensions
    {
        public static string ToHexString(this byte[] value)
        {
            if (value == null) { throw new ArgumentNullException("value"); }

            var count = value.Length;
            var chars = new StringBuilder(count*2);

            for (var i = 0; i < count; i++)
            {
                chars.Append(value[i].ToString("x2", CultureInfo.InvariantCulture));
            }
            return chars.ToString();
        }
    }
}
