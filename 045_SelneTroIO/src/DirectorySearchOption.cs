namespace SelneTro.IO
{
    /// <summary>
    /// Whether a search covers only the given folder or its subfolders too.
    /// </summary>
    public enum DirectorySearchOption
    {
        TopDirectoryOnly = 0,
        AllDirectories = 1
    }
}
