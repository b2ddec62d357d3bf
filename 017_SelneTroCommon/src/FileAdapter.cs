using SelneTro.IO;

namespace SelneTro.Common
{
    /// <summary>
    /// The file system, resolved by its own type.
    /// </summary>
    public class FileAdapter : FileSystem
    {
    }
}
