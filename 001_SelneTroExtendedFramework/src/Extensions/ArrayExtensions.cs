using System;

namespace SelneTro.ExtendedFramework.Extensions
{
    /// <summary>
    /// Array null-safe extensions
    /// </summary>
    public static class ArrayExtensions
    {
        /// <summary>
        ///Indicates if the current array is equal to another
        /// </summary>
        /// <typeparam name="T">Array Element Type</typeparam>
        /// <param name="first">An array to compare with this object</param>
        /// <param name="second">An array to compare with this object</param>
        /// <returns></returns>
        public static bool IsEqualTo<T>(this T[] first, T[] second)
        {            
            // Reference equality covers the same instance and also the case where both are null,
            // which returns true.
            if (first == second)
            {
                return true;
            }

            if (first == null ||
                second == null)
            {
                return false;
            }

            if (first.Length != second.Length)
            {
                return false;
            }
           
            // length equal
            for (int i = 0; i < first.Length; i++)
            {
                // Elements are compared with object.Equals, so value-type elements are boxed and
                // nested arrays are compared by reference.
                if (!Equals(first[i], second[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
