using System.IO;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common
{
    /// <summary>
    /// Keeps objects as XML files in the user's isolated storage of this assembly.
    /// </summary>
    public class IsolatedStorageManager : IIsolatedStorageManager
    {
        public void WriteObjectToIsolateStorage<T>(string fileName, T item) where T : class
        {
            // Per user and per assembly, so another user or assembly gets a different store.
            using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
            using (var stream = store.CreateFile(fileName))
            {
                // The file from CreateFile replaces any earlier content of that name; T must be a
                // public type that XmlSerializer can handle.
                new XmlSerializer(typeof(T)).Serialize(stream, item);
            }
        }

        /// <summary>
        /// Null when no such file was written.
        /// </summary>
        public T ReadObjectIsolatedStorage<T>(string fileName) where T : class
        {
            using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                if (!store.FileExists(fileName))
                {
                    return null;
                }
                using (var stream = store.OpenFile(fileName, FileMode.Open, FileAccess.Read))
                {
                    // A file that holds another type or broken XML throws here instead of
                    // returning null.
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
        }

        public void Remove(string fileName)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                // Removing a file that is not there does nothing.
                if (store.FileExists(fileName))
                {
                    store.DeleteFile(fileName);
                }
            }
        }
    }
}
