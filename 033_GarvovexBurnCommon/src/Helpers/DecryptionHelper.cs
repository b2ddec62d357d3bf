/*
 * Opens the configuration of the executable at the given path through ConfigurationManager and
 * returns the raw XML of its connectionStrings section as text.
 */
using Garvovex.Burn.Common.Interfaces;
using System.Configuration;

namespace Garvovex.Burn.Common.Helpers
{
    public class DecryptionHelper : IDecryptionHelper
    {
        private static string ConnectionStringsSectionName = "connectionStrings";


        public string DecryptConnectionString(string path)
        {
            var configuration = ConfigurationManager.OpenExeConfiguration(path);
            return configuration.GetSection(ConnectionStringsSectionName).SectionInformation.GetRawXml();
        }
    }
}
