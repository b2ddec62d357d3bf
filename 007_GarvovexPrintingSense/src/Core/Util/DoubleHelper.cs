using System;

namespace Garvovex.Printing.Sense.Core.Util
{
    public static class DoubleHelper
    {
        /// <summary>
        /// Two doubles count as equal when their bit patterns differ only in the lowest
        /// differentBits bits. With 4, patterns ending in 0x...10 and 0x...1F match, but 0x...10
        /// and 0x...20 do not.
        /// </summary>
        public static bool AlmostEquals(this double @this, double obj, int differentBits)
        {
            var lhs = BitConverter.DoubleToInt64Bits(@this);
            var rhs = BitConverter.DoubleToInt64Bits(obj);

            //Ulp equality mask
            //Find which bits are different
            //The first bit is the sign bit, the bits after are the exponent-bits
            System.Int64 mask;
            if (differentBits == 0)
            {
                // With zero bits allowed, the full mask demands an exact bit match.
                mask = -1;
            }
            else if (differentBits > 63)
            {
                // Above 63 bits the mask is empty, and any two values of the same sign match.
                mask = 0;
            }
            else
            {
                // For example, 3 bits gives ~0b111, which clears the three low bits from the
                // comparison.
                mask = ~((1L << differentBits) - 1);
            };

            //If the signs are different, return false except for +0 and -0.
            if (lhs >> 63 != rhs >> 63)
            {
                //ReSharper disable once CompareOfFloatsByEqualityOperator
                return @this == obj;
            }

            //Find the difference in bits
            var differentBitsExp = lhs ^ rhs;

            return (differentBitsExp & mask) == 0;
        }
    }
}
