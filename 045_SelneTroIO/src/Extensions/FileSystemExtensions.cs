namespace SelneTro.IO.Extensions
{
    /// <summary>
    /// Home of the SelneTro.IO.Extensions namespace, which SelneTro.Logging imports; none of its
    /// extensions is called in this tree, so it holds none.
    /// </summary>
    public static class FileSystemExtensions
    {
    }
}
