/*
 * Writes, reads and removes reference-type objects by file name in .NET isolated storage.
 */
namespace Garvovex.Burn.Common.Interfaces
{
    public interface IIsolatedStorageManager
    {
        void WriteObjectToIsolateStorage<T>(string fileName, T item) where T : class;
        T ReadObjectIsolatedStorage<T>(string fileName) where T : class;
        void Remove(string fileName);
    }
}
