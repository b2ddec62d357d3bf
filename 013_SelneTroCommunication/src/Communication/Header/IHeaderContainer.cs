/*
 * Minimal header view: key lookup, an indexer, a count, key enumeration and collected debug
 * messages.
 */
using System.Collections.Generic;

namespace SelneTro.Communication.Communication.Header
{
    public interface IHeaderContainer
    {
        bool ContainsKey(string key);
        string this[string key] { get; set; }
        int Count { get; }
        IEnumerable<string> HeaderKeys { get; }
        List<string> DebugMessages { get; }
    }
}
