using System;
using System.Collections.Generic;

namespace SelneTro.ExtendedFramework.Comparers
{
    /// <summary>
    /// Compares strings ordinally, ignoring case.
    /// </summary>
    public class CaseInsensitiveStringEqualityComparer : IEqualityComparer<string>
    {
        /// <summary>
        /// The comparer holds no state, so one shared instance serves every caller.
        /// </summary>
        public static readonly CaseInsensitiveStringEqualityComparer Instance = new CaseInsensitiveStringEqualityComparer();

        public bool Equals(string x, string y)
        {
            // Two nulls are equal. "ABC" and "abc" are equal by character, without culture rules.
            return StringComparer.OrdinalIgnoreCase.Equals(x, y);
        }

        public int GetHashCode(string obj)
        {
            // Equal strings must hash alike, so the same comparer does the hashing. A null string
            // throws ArgumentNullException here.
            return StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
        }
    }
}
