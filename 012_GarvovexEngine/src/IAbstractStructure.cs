using System.Collections.Generic;

namespace Garvovex.Engine
{
    /// <summary>
    /// A structure whose members are kept as JSON and read and written by their engine names.
    /// </summary>
    public interface IAbstractStructure
    {
        T Get<T>(string path);
        T Get<T>(string path, T defaultValue);
        void Set<T>(string path, T value);
        bool ContainsKey(string path);
        T CloneSubstructureAs<T>(string path) where T : AbstractStructure, new();
        T CloneAs<T>() where T : AbstractStructure, new();
        IEnumerable<string> GetAllPropertyPaths(bool objectsOnly = false);
    }
}
