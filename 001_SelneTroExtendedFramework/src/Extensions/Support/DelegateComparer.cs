using System;
using System.Collections.Generic;

namespace SelneTro.ExtendedFramework.Extensions.Support
{
    /// <summary>
    /// Equality comparer built from delegates. Without a hash function every item hashes alike,
    /// so all comparisons go through the equality delegate.
    /// </summary>
    public class DelegateComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, T, bool> _equals;
        private readonly Func<T, int> _hashCode;

        public DelegateComparer(Func<T, T, bool> equals, Func<T, int> hashCode)
        {
            if (equals == null)
            {
                throw new ArgumentNullException("equals");
            }
            _equals = equals;
            _hashCode = hashCode;
        }

        public bool Equals(T x, T y)
        {
            return _equals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return _hashCode != null ? _hashCode(obj) : 0;
        }
    }
}
