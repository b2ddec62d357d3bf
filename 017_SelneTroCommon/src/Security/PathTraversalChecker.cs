/*
 * Decides whether a file path, once resolved to an absolute path, lies inside a root directory.
 */
using System;
using System.IO;

namespace SelneTro.Common.Security
{
    internal class PathTraversalChecker : IPathTraversalChecker
    {
        public bool CheckPath(string rootPath, string filePath)
        {
            // Relative paths are resolved against the current directory, and dot segments are
            // collapsed, before the prefix check.
            var fullPath = Path.GetFullPath(filePath);
            if (!fullPath.StartsWith(rootPath, StringComparison.OrdinalIgnoreCase))
                return false;
            if (rootPath.Length == 0 || fullPath.Length == rootPath.Length)
                return true;
            var lastRootChar = rootPath[rootPath.Length - 1];
            if (lastRootChar == Path.DirectorySeparatorChar || lastRootChar == Path.AltDirectorySeparatorChar)
                return true;
            // This rejects sibling names that share the prefix. For example, root C:\data and
            // C:\database\x pass the prefix check, but the next character is b, not a separator,
            // so the result is false.
            var nextChar = fullPath[rootPath.Length];
            return nextChar == Path.DirectorySeparatorChar || nextChar == Path.AltDirectorySeparatorChar;
        }
    }
}
