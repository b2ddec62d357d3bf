/*
 * Allows connectors by a case-insensitive match against a per-instance whitelist. The list always
 * holds the Dropbox connector and adds the Google Drive connector when the constructor flag is
 * set.
 */
using APIConnectorInterfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Connectors.WebPackage.WindowsWSP
{
    public class WindowsWspConnectorFilter : IConnectorFilter
    {
        private readonly IList<string> WHITELISTED_CONNECTOR_IDs = new List<string>() { "DropboxConnector" };

        public WindowsWspConnectorFilter(bool allowGoogleDriveConnector)
        {
            if (allowGoogleDriveConnector)
            {
                WHITELISTED_CONNECTOR_IDs.Add("GoogleDriveConnector");
            }
        }

        public bool Allow(string connectorId)
        {
            if (string.IsNullOrEmpty(connectorId))
                throw new ArgumentException("connectorId cannot be null or empty!");
            // A null or empty id throws ArgumentException instead of being rejected.
            return WHITELISTED_CONNECTOR_IDs.Any(id => string.Compare(id, connectorId, ignoreCase: true) == 0);
        }
    }
}
