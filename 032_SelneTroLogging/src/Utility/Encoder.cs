/*
 * Keeps text on one line by replacing each tab, line feed, form feed and carriage return with an
 * arrow symbol. The length does not change, so "a\r\nb" becomes "a↵↓b".
 */
using System.Text;

namespace SelneTro.Logging.Utility
{
    public static class Encoder
    {
        public static string Encode(string value)
        {
            // Null and empty input are returned as they are.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            var result = new StringBuilder(value);
            for (var i = result.Length - 1; i > -1; i--)
            {
                switch (value[i])
                {
                    case '\t':
                        result[i] = '⇔';
                        break;
                    case '\n':
                        result[i] = '↓';
                        break;
                    case '\f':
                        result[i] = '→';
                        break;
                    case '\r':
                        result[i] = '↵';
                        break;
                }
            }

            return result.ToString();
        }
    }
}
