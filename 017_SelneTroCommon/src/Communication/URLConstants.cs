/*
 * Shared URL delimiter constants and the characters that start a query or fragment.
 */
using SelneTro.Common.Communication.Proxy;

namespace SelneTro.Common.Communication
{
    public static class UrlConstants
    {
        public const char URL_DELIMITER = '/';
        public const string URL_DELIMITER_STR = "/";

        private static readonly char[] _startOfFragmentOrQueryInUrl = new[] {'?', '#'};

        public static char[] StartOfFragmentOrQueryInUrl()
        {
            // Returns a clone so callers cannot alter the shared array.
            return (char[]) _startOfFragmentOrQueryInUrl.Clone();
        }

    }
}
