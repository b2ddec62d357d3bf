/*
 * Reads a parameter value written as @ followed by JSON into an object holding a file path, and
 * treats two such objects as the same when their paths are equal.
 */
using System;
using static APIConnectorInterfaces.Helpers;

namespace APIConnectorInterfaces
{
    public class PowerMultiLineParam
    {
        private const string PREFIX = "@";

        public string FilePath
        {
            get; set;
        }
        
        public bool IsSame(PowerMultiLineParam p)
        {
            return p.FilePath == this.FilePath;
        }

        /// <summary>
        /// Returns null when the value lacks the @ prefix, and also when reading the JSON after the
        /// prefix throws.
        /// </summary>
        public static PowerMultiLineParam FromInputParameterValue(string s)
        {
            if (!s.StartsWith(PREFIX))
            {
                return null;
            }

            try
            {
                return Json.FromJson<PowerMultiLineParam>(s.Substring(PREFIX.Length, s.Length - PREFIX.Length));
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
