using System;
using System.Runtime.CompilerServices;
using System.Web;
using Newtonsoft.Json;

namespace APIConnectorInterfaces
{
    public static class StringExtensions
    {
        /// <summary>
        /// A convenience extension method so you don't have to create an array every time you want to split
        /// with a single-character splitter.
        /// </summary>
        /// <param name="thisString">the string being called on.</param>
        /// <param name="c">the character which splits the string.</param>
        /// <param name="stringSplitOptions">the options.</param>
        /// <returns>the resulting array</returns>
        public static string[] Split(this string thisString, char c, StringSplitOptions stringSplitOptions)
        {
            return thisString.Split(new[] { c }, stringSplitOptions);
        }
        
        /// <summary>
        /// A convenience extension method so you don't have to create an array every time you want to split
        /// with a single string splitter.
        /// </summary>
        /// <param name="thisString">the string being called on.</param>
        /// <param name="s">the splitter which splits the string.</param>
        /// <param name="stringSplitOptions">the options.</param>
        /// <returns>the resulting array</returns>
        public static string[] Split(this string thisString, string s, StringSplitOptions stringSplitOptions)
        {
            return thisString.Split(new[] { s }, stringSplitOptions);
        }

        /// <summary>
        /// Drops a leading byte order mark (U+FEFF), which decoded text may keep.
        /// </summary>
        public static string RemoveBom(this string thisString)
        {
            return thisString?.TrimStart('\uFEFF');
        }
    }
}
