using Garvovex.Burn.Common.Sense.Config.SharedPersistence;

namespace Garvovex.Burn.Common.Sense.Interfaces
{
    public interface ISharedPersistenceConfigurationReader
    {
        /// <summary>
        /// Reads the shared persistence configuration.
        /// </summary>
        SharedPersistenceConfiguration ReadSharedPersistenceConfiguration(string path);
    }
}
