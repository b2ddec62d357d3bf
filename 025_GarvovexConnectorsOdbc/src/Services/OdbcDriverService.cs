using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Services;
using System.Collections.Generic;

namespace Garvovex.Connectors.Odbc.Services
{
    /// <summary>
    /// The driver list is read once, at construction, so configurations added later are not seen by
    /// this instance.
    /// </summary>
    public class OdbcDriverService
    {
        private readonly IConnectorMetadataService connectorMetadataService;
        private readonly List<NameValuePair> driverList;

        public OdbcDriverService(IConnectorMetadataService connectorMetadataService)
        {
            this.connectorMetadataService = connectorMetadataService;
            this.driverList = new List<NameValuePair>(connectorMetadataService.GetConfigurations());
        }

        public IEnumerable<NameValuePair> GetDrivers()
        {
            return driverList;
        }

        public string GetDriverName(string driverKey)
        {
            // These three driver names are passed through as they stand; every other key gets the
            // "Garvovex-" prefix, the same prefix used when registering ODBC.INI entries.
            if (driverKey == "ODBC Driver 13 for SQL Server" || driverKey == "ODBC Driver 17 for SQL Server" || driverKey == "Simba SQL Server ODBC Driver")
            {
                return driverKey;
            }

            // For example, "oracle" becomes "Garvovex-oracle".
            return string.Format("Garvovex-{0}", driverKey);

        }

        public IEnumerable<Property> GetDriverPrototype(string driverKey)
        {
            return connectorMetadataService.GetConnectorProperties(driverKey);
        }
    }
}
