/*
 * Compares doubles by raw bit pattern and ignores differences in the lowest bits.
 */
using System;

namespace Garvovex.Printing.Rendering.CefSharp.Utils
{
    internal static class DoubleHelper
    {

        public static bool AlmostEquals(this double @this, double obj, int differentBits = 2)
        {
            var iThis = BitConverter.DoubleToInt64Bits(@this);
            var iOther = BitConverter.DoubleToInt64Bits(obj);
            // The arithmetic shift leaves only the sign, as 0 or -1. Values with different signs
            // fall back to ==, so only +0 and -0 match.
            if ((iThis >> (sizeof(long) * 8 - 1)) != (iOther >> (sizeof(long) * 8 - 1)))
                // If the signs are different, return false except for +0 and -0
                return @this == obj;
            var xor = iThis ^ iOther;
            // The mask drops the low differentBits bits. 0 demands an exact match, and anything
            // above 63 matches any pair with the same sign.
            var x = (differentBits == 0) ? -1 : (differentBits > sizeof(long) * 8 - 1) ? 0 : ~((1L << differentBits) - 1);
            return (xor & x) == 0L;
        }
    }
}
