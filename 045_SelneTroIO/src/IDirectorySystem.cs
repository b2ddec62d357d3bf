using System.Collections.Generic;

namespace SelneTro.IO
{
    /// <summary>
    /// Folder operations, behind an interface so that callers can be given another file system.
    /// </summary>
    public interface IDirectorySystem
    {
        /// <summary>
        /// The full paths of the files in the folder; a missing folder has none.
        /// </summary>
        IEnumerable<string> EnumerateFiles(string path, DirectorySearchOption searchOption);
    }
}
