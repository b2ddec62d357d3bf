/*
 * Tests a file path against a root path and returns the result as a bool.
 */
namespace SelneTro.Common.Security
{
    public interface IPathTraversalChecker
    {
        bool CheckPath(string rootPath, string filePath);
    }
}
