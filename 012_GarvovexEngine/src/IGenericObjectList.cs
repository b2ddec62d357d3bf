/*
 * Obsolete interface exposing a get-only sequence of INxContainerEntry items.
 */
using System.Collections.Generic;

namespace Garvovex.Engine
{
    [System.Obsolete("This class will be removed in future releases.")]
    public interface IGenericObjectList
    {
        IEnumerable<INxContainerEntry> Items { get; }
    }
}
