/*
 * Saves and loads entities by file path; T must be a class with a public parameterless
 * constructor.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFileDataAccess
    {
        void SaveEntity<T>(string filePath, T entity) where T : class, new();
        T LoadEntity<T>(string filePath) where T : class, new();
    }
}
