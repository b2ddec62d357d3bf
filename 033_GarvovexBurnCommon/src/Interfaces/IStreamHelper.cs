/*
 * Reads text from a binary stream according to a data format string.
 */
using System.IO;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IStreamHelper
    {
        string GetTextFromBinaryFileStream(Stream stream, string dataFormat);
    }
}
