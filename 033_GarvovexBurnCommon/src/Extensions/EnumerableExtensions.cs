/*
 * Adds ForEach and AddRange to any sequence or collection, each walking its input once and in
 * order. On List<T>, the instance methods with the same names are chosen over these.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> enumerable, Action<T> action)
        {
            foreach (var item in enumerable)
            {
                action(item);
            }
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}
