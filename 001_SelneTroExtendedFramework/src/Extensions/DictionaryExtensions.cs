using System.Collections.Generic;

namespace SelneTro.ExtendedFramework.Extensions
{
    /// <summary>
    /// IDictionary LINQ-friendly interface and useful methods
    /// </summary>
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Adds the supplied collection of key-value pairs
        /// </summary>
        /// <typeparam name="TKey">The type of the key</typeparam>
        /// <typeparam name="TValue">The type of the value</typeparam>
        /// <param name="source">The dictionary to add to</param>
        /// <param name="collection">The collection to add</param>
        public static void AddRange<TKey, TValue>(this IDictionary<TKey, TValue> source, IDictionary<TKey, TValue> collection)
        {
            // A null collection is rejected before anything is added. A null source is not checked
            // and fails on the first Add.
            if (collection == null)
            {
                throw new System.ArgumentNullException("collection");
            }

            foreach (var item in collection)
            {
                // Add throws on a duplicate key. Pairs added before the duplicate stay in source,
                // so a failure leaves a partial merge.
                source.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Put a KeyValue pair into a dictionary
        /// </summary>
        /// <typeparam name="TK">Key type</typeparam>
        /// <typeparam name="TV">Value type</typeparam>
        /// <param name="dict">Destination dictionary</param>
        /// <param name="pair">Key Value pair to put in Dictionary</param>
        /// <remarks>Usage: myDictionaryOfStringString.Put(new KeyValuePair<TK, TV>("key", "value")); </remarks>
        public static void Put<TK, TV>(this IDictionary<TK, TV> dict, KeyValuePair<TK, TV> pair)
        {
            Put(dict, pair.Key, pair.Value);
        }

        /// <summary>
        /// Put a Key and the Associated Value into a dictionary
        /// </summary>
        /// <typeparam name="TK">Key type</typeparam>
        /// <typeparam name="TV">Value type</typeparam>
        /// <param name="dict">Destination dictionary</param>
        /// <param name="key">Key into the Dictionary</param>
        /// <param name="value">Value to put in Dictionary</param>
        /// <remarks>Usage: myDictionaryOfStringString.Put("key", "value"); </remarks>
        public static void Put<TK, TV>(this IDictionary<TK, TV> dict, TK key, TV value)
        {
            // The indexer overwrites an existing key, unlike Add, which throws.
            dict[key] = value;
        }

        /// <summary>
        /// Checks whether key and value pair exist in a dictionary, does not throw exceptions
        /// </summary>
        /// <typeparam name="TKey">The key type</typeparam>
        /// <typeparam name="TValue">The value type</typeparam>
        /// <param name="dictionary">The dictionary</param>
        /// <param name="key">The key into the dictionary</param>
        /// <param name="value">The value</param>
        /// <returns></returns>
        public static bool ContainsKeyWithValue<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            TValue targetValue;
            // The default comparer for TValue is used, so reference types without an Equals
            // override are compared by identity. A null key still makes TryGetValue throw.
            return dictionary.TryGetValue(key, out targetValue) &&
                   EqualityComparer<TValue>.Default.Equals(targetValue, value);
        }
    }
}
