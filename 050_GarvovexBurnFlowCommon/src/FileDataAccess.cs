using System.IO;
using System.Xml.Serialization;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Keeps an entity in a file as XML; saving creates the file's folder.
    /// </summary>
    public class FileDataAccess : IFileDataAccess
    {
        public void SaveEntity<T>(string filePath, T entity) where T : class, new()
        {
            // The full path gives even a bare file name a folder to create; CreateDirectory does
            // nothing when the folder exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filePath)));
            // File.Create overwrites an existing file.
            using (var stream = File.Create(filePath))
            {
                // Uses the runtime type, not T.
                new XmlSerializer(entity.GetType()).Serialize(stream, entity);
            }
        }

        public T LoadEntity<T>(string filePath) where T : class, new()
        {
            using (var stream = File.OpenRead(filePath))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
