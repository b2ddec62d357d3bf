/*
 * Keeps one shared list of port numbers in a static field.
 */
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Sense.Constants
{
    public class SensePortConstants
    {
        /// <summary>
        /// Holds 27 ports, and they are not in ascending order, so code that needs sorted ports
        /// must sort them itself.
        /// </summary>
        public static readonly List<int> Ports = new List<int>
        {
            80,
            443,
            4239,
            4241,
            4242,
            4243,
            4244,
            4248,
            4444,
            4545,
            4555,
            4570,
            4747,
            4878,
            4899,
            4949,
            4900,
            5050,
            5151,
            7070,
            9028,
            9031,
            9071,
            9079,
            9080,
            9090,
            9098
        };
    }
}
