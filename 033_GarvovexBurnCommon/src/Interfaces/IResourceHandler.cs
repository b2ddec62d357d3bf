/*
 * Retrieves named resources as text, as a Stream, or as text read from binary data in a given
 * format.
 */
using System.IO;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IResourceHandler
    {
        string GetStringResource(string resource);
        Stream GetStreamResource(string resource);
        string GetBinaryResourceText(string resource, string dataFormat);
    }
}
