/*
 * Allows connectors by a case-insensitive match against a per-instance whitelist. The list holds
 * the Google Drive connector and, when requested at construction, the reference connector.
 */
using APIConnectorInterfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class WindowsConnectorFilter : IConnectorFilter
    {
        private static readonly string REFERENCE_CONNECTOR_ID = "ReferenceConnector";
        private readonly IList<string> WHITELISTED_CONNECTOR_IDs = new List<string>() { "GoogleDriveConnector" };

        public WindowsConnectorFilter(bool allowReferenceConnector)
        {
            // Ensures the reference connector enters the list only through the constructor flag,
            // so allowReferenceConnector=false really excludes it.
            if (WHITELISTED_CONNECTOR_IDs.Contains(REFERENCE_CONNECTOR_ID))
            {
                throw new InvalidOperationException(string.Concat(REFERENCE_CONNECTOR_ID, " should not be in WHITELISTED_CONNECTOR_IDs!"));
            }
            if (allowReferenceConnector)
            {
                WHITELISTED_CONNECTOR_IDs.Add(REFERENCE_CONNECTOR_ID);
            }
        }

        public bool Allow(string connectorId)
        {
            if (string.IsNullOrEmpty(connectorId))
                throw new ArgumentException("connectorId cannot be null or empty!");
            // For example, "googledriveconnector" is allowed. A null or empty id throws
            // ArgumentException instead of returning false.
            return WHITELISTED_CONNECTOR_IDs.Any(id => string.Compare(id, connectorId, ignoreCase: true) == 0);
        }
    }
}
