/*
 * Holds the failure retry limit and a string variable map, and declares the string constants
 * ProxyUrl and IsDesktopMode.
 */
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core.Trees
{
    public class TcTransformationConfig
    {
        public const int DefaultMaxFailureRetry = 2;

        public const string ProxyUrl = @"proxyUrl";
        public const string IsDesktopMode = @"isDesktopMode";
        
        /// <summary>
        /// -1 means unset: any negative value makes MaxFailureRetry report the default of 2, while
        /// 0 means no retries.
        /// </summary>
        private int _maxFailureRetry = -1;

        public int MaxFailureRetry
        {
            get { return _maxFailureRetry < 0 ? DefaultMaxFailureRetry : _maxFailureRetry; }
            set { _maxFailureRetry = value; }
        }

        public Dictionary<string, string> VariableMap { get; set; }
    }
}
