using System.Linq;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// Invalid keys still carry a fixed placeholder Key, so IsValid must be checked before using
    /// the key.
    /// </summary>
    public sealed class CacheKey
    {
        public static readonly string INVALID_CACHE_KEY = "INVALID_CACHE_KEY";

        public static CacheKey Valid(string key) => new CacheKey(key);
        public static CacheKey Invalid() => new CacheKey();

        public bool IsValid { get; }
        public string Key { get; } = INVALID_CACHE_KEY;

        private CacheKey() { }

        private CacheKey(string key)
        {
            Key = key;
            IsValid = true;
        }
    }

    public static class CacheKeyHelper
    {
        /// <summary>
        /// Returns an invalid key when the version is zero or less, inputs is null, or any input is
        /// null or empty.
        /// </summary>
        public static CacheKey GetCacheKey(int cacheVersionNumber, params string[] inputs)
        {
            if (cacheVersionNumber > 0 && inputs != null)
            {
                if (inputs.All(i => !string.IsNullOrEmpty(i)))
                {
                    // Inputs are joined with no separator, so ("ab","c") and ("a","bc") give the
                    // same key.
                    var cacheKeyAsString = Helpers.Util.Sha1HashNotSecure(string.Concat(inputs));
                    // Version 1 keys have no suffix, while version 3 gives "<hash>_v3".
                    if (cacheVersionNumber > 1) // only add the _v<number> to version 2 upwards
                    {
                        //CacheService uses the underscore a lot so putting a combination of underscore and v to try and stop collisions between cache version numbers
                        cacheKeyAsString = $"{cacheKeyAsString}_v{cacheVersionNumber}";
                    }

                    return CacheKey.Valid(cacheKeyAsString);
                }
            }

            return CacheKey.Invalid();
        }
    }
}
