/*
 * Abstracts the file and directory queries that configuration filters make against a path.
 */
namespace SelneTro.Logging.Configuration.Filters
{
    public interface IFileSystemUtil
    {
        bool FileExists(string path);
        long FileLength(string path);

        bool DirectoryExistsAndIsAvailable(string path);
    }
}
