/*
 * Builds a display name for a connector by trimming fixed words from its name, and for
 * file-storage connectors lets a fixed table keyed by connector id replace that trimmed name.
 */
namespace Garvovex.Connectors.WebPackage.Metadata
{
    public static class SourceNameMapper
    {
        /// <summary>
        /// Strips in order: "Garvovex Data Connector" becomes "Data" after both steps.
        /// </summary>
        public static string MapSourceName(string connectorId, string connectorName, bool isFileStorage)
        {
            // Replace removes every occurrence, not only a trailing one: "Garvovex Connector Hub
            // Connector" becomes "Garvovex Hub", then "Hub"; a null name throws here.
            if (connectorName.Contains(" Connector"))
                connectorName = connectorName.Replace(" Connector", "");

            if (connectorName.StartsWith("Garvovex "))
                connectorName = connectorName.Substring("Garvovex ".Length);

            if (isFileStorage)
                connectorName = MapFileStorageName(connectorId, connectorName);

            return connectorName;
        }

        /// <summary>
        /// Id matches are exact and case-sensitive; a known id discards the trimmed name entirely,
        /// while an unknown id returns it unchanged.
        /// </summary>
        private static string MapFileStorageName(string connectorId, string sourceName)
        {
            if (connectorId == "AmazonS3Connector")
                return "Amazon S3";

            if (connectorId == "AzureStorageConnector")
                return "Azure Storage";

            if (connectorId == "DropboxConnector")
                return "Dropbox";

            if (connectorId == "GoogleCloudStorageConnector")
                return "Google Cloud Storage";

            if (connectorId == "GoogleDriveConnector")
                return "Google Drive";

            if (connectorId == "OneDriveConnectorV2")
                return "OneDrive";

            if (connectorId == "Office365Connector")
                return "Office 365 Sharepoint";

            if (connectorId == "ReferenceConnector")
                return "Reference";

            return sourceName;
        }
    }
}
