using System.Collections.Generic;

namespace SelneTro.ExtendedFramework.Collections
{
    /// <summary>
    /// Read-only view over a dictionary.
    /// </summary>
    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        /// <summary>
        /// This is a view, not a copy: later changes to the wrapped dictionary show through it.
        /// </summary>
        public ReadOnlyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary)
        {
        }
    }
}
