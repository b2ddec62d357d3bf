/*
 * Kinds of entries in a directory tree, with Unknown as the zero default.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum DirectoryTreeItemEnum
    {
        Unknown = 0,
        File = 1,
        Directory = 2,
        Shortcut = 3
    }
}
