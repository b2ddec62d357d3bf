/*
 * Builds a string-keyed dictionary of T values from an arbitrary object.
 */
using System.Collections.Generic;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IMsiPropertyRetriever
    {
        Dictionary<string, T> GetPropertyDictionary<T>(object o);
    }
}
