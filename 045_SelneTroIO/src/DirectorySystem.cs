using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace SelneTro.IO
{
    public class DirectorySystem : IDirectorySystem
    {
        public IEnumerable<string> EnumerateFiles(string path, DirectorySearchOption searchOption)
        {
            // A missing folder gives an empty sequence instead of Directory's
            // DirectoryNotFoundException.
            if (!Directory.Exists(path))
                return Enumerable.Empty<string>();

            // Any value other than AllDirectories searches the top folder only.
            var option = searchOption == DirectorySearchOption.AllDirectories
                ? SearchOption.AllDirectories
                : SearchOption.TopDirectoryOnly;
            return Directory.EnumerateFiles(path, "*", option);
        }
    }
}
