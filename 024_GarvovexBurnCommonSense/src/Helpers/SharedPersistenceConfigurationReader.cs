/*
 * Loads the shared persistence configuration from a file path by handing the path to the file data
 * access layer's LoadEntity.
 */
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Config.SharedPersistence;
using Garvovex.Burn.Common.Sense.Interfaces;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public class SharedPersistenceConfigurationReader : ISharedPersistenceConfigurationReader
    {
        private IFileDataAccess _fileDataAccess;

        public SharedPersistenceConfigurationReader(IFileDataAccess fileDataAccess)
        {
            _fileDataAccess = fileDataAccess;
        }

        /// <summary>
        /// Nothing is caught here; missing files and parse errors are left to LoadEntity.
        /// </summary>
        public SharedPersistenceConfiguration ReadSharedPersistenceConfiguration(string path)
        {
            return _fileDataAccess.LoadEntity<SharedPersistenceConfiguration>(path);
        }
    }
}
