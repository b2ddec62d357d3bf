/*
 * Retrieves a named resource as a string or a Stream.
 */
using System.IO;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IResourceRetriever
    {
        string GetString(string resource);
        Stream GetStream(string resource);
    }
}
