namespace SelneTro.Communication.Communication
{
    public static class UrlConstants
    {
        public const char URL_DELIMITER = '/';
        public const string URL_DELIMITER_STR = "/";

        
        /// <summary>
        /// Characters that end the path part of a URL.
        /// </summary>
        private static readonly char[] _startOfFragmentOrQueryInUrl = { '?', '#' };
        
        /// <summary>
        ///  Return a copy of the character array so that the client may not modify it or change
        ///  characters in it.
        /// </summary>
        public static char[] StartOfFragmentOrQueryInUrl()
        {
            return (char[]) _startOfFragmentOrQueryInUrl.Clone();
        }
    }


}
