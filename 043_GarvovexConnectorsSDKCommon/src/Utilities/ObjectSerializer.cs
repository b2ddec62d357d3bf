using System.IO;
using Garvovex.Connectors.SDK.Common.JSON;

namespace Garvovex.Connectors.SDK.Common.Utilities
{
    /// <summary>Keeps an object in a file as JSON.</summary>
    public static class ObjectSerializer
    {
        public static void Serialize(string path, object value)
        {
            // Overwrites the file if it exists.
            File.WriteAllText(path, value.ToJson());
        }

        public static T Deserialize<T>(string path)
        {
            // A missing file throws from File.ReadAllText.
            return File.ReadAllText(path).ParseJson<T>();
        }
    }
}
