using System;
using System.Collections.Generic;

namespace Garvovex.Connectors.SDK.Common.Utilities
{
    public static class Unique
    {
        /// <summary>
        /// Renames repeated names in place: the suffix pattern's "{}" takes a counter from start, so
        /// A, A, A with " ({})" and 1 become A, A (1), A (2). A new name that is taken moves the
        /// counter on.
        /// </summary>
        public static void MakeUniqueNames<T>(this IList<T> items, Func<T, string> getName, Action<T, string> setName, string suffixPattern, int start)
        {
            var used = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in items) used.Add(getName(item) ?? string.Empty);
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in items)
            {
                var name = getName(item) ?? string.Empty;
                if (seen.Add(name)) continue;
                int counter = start;
                string candidate;
                do
                {
                    candidate = name + suffixPattern.Replace("{}", counter.ToString(System.Globalization.CultureInfo.InvariantCulture));
                    counter++;
                } while (used.Contains(candidate));
                used.Add(candidate);
                seen.Add(candidate);
                setName(item, candidate);
            }
        }
    }
}
