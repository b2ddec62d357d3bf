using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Engine.Extensions
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The sequence, evaluated once on first enumeration; later enumerations read the kept items.
        /// </summary>
        public static IEnumerable<T> Cached<T>(this IEnumerable<T> source)
        {
            return Enumerate(new Lazy<List<T>>(source.ToList));
        }

        private static IEnumerable<T> Enumerate<T>(Lazy<List<T>> items)
        {
            foreach (var item in items.Value)
                yield return item;
        }
    }
}
