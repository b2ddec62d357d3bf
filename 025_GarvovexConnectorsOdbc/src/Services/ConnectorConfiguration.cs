/*
 * Reads the allow-nonselect-queries app setting; only "true" in any case enables it, and a missing
 * key means false.
 */
using System;
using System.Configuration;

namespace Garvovex.Connectors.Odbc.Services
{
    public class ConnectorConfiguration : IConnectorConfiguration
    {
        public bool AllowNonselectQueries
        {
            get
            {
                return (ConfigurationManager.AppSettings["allow-nonselect-queries"] ?? "").ToLowerInvariant() == "true";
            }
        }
    }
}
