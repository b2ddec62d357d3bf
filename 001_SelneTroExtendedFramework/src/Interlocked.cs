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
                // Equals is called on the current value, so a null reference in location throws
                // NullReferenceException.
                if (location.Equals(comparand))
                {
                    location = value;
                }
                return oldLocation;
            }
        }
    }
}
