using System.Collections.Generic;
using System.Threading;

namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// This type shares its name with System.Threading.Interlocked; inside this namespace the
    /// unqualified name resolves here, which is why DisposeLock qualifies the framework one fully.
    /// </summary>
    public static class Interlocked
    {
        private static readonly object _lock = new object();

        public static T CompareExchange<T>(ref T location, T value, T comparand)
        {
            // One process-wide lock serializes every call for every T, so this is atomic only
            // against other calls through this method, not against plain reads or writes of the
            // same location.
            lock (_lock)
            {
                var oldLocation = location;
                // Reference types are compared by identity and value types by value; a null
                // reference in location is compared without being dereferenced.
                if (typeof(T).IsValueType
                    ? EqualityComparer<T>.Default.Equals(location, comparand)
                    : ReferenceEquals(location, comparand))
                {
                    location = value;
                }
                return oldLocation;
            }
        }
    }
}
