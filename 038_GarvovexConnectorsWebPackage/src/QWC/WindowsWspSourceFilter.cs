/*
 * Allows only sources listed in a static map from source id to table names. File_DropboxConnector
 * is always present, and File_GoogleDriveConnector is added when the constructor is asked to add
 * it. A table check first requires the source to be allowed, and both add-data methods return
 * false for every input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Interfaces;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class WindowsWspSourceFilter : ISourceFilter
    {
        /// <summary>
        /// The map is static, so an entry added by one constructor call is visible through every
        /// instance.
        /// </summary>
        private static readonly Dictionary<string, List<string>> WHITELISTED_TABLE_NAMES = new Dictionary<string, List<string>>()
        {
            {
                @"File_DropboxConnector",
                new List<string>
                {
                    "CanAuthenticate",
                    "List",
                    "Metadata",
                    "GetRawFileAsBinary"
                }
            }
        };


        public WindowsWspSourceFilter(bool allowGoogleDriveConnector)
        {
            if (allowGoogleDriveConnector)
            {
                WHITELISTED_TABLE_NAMES.Add(@"File_GoogleDriveConnector",
                    new List<string>
                    {
                        "CanAuthenticate",
                        "WspDownload",
                        "WspListFoldersAndFiles",
                        "WspFileMetadata",
                        "WspStore"
                    });
            }
        }

        public bool Allow(string sourceId)
        {
            if (string.IsNullOrEmpty(sourceId))
            {
                throw new ArgumentException("sourceId cannot be null or empty!");
            }

            return WHITELISTED_TABLE_NAMES.ContainsKey(sourceId);
        }

        public bool Allow(string sourceId, string tableName)
        {
            // Allow(sourceId) runs first and short-circuits, so an unknown source returns false
            // before AllowTable's indexer is reached, and a null or empty source throws from that
            // call.
            return Allow(sourceId) && AllowTable(sourceId, tableName);
        }

        private bool AllowTable(string sourceId, string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException("tableName cannot be null or empty!");
            }

            // List.Contains compares case-sensitively, so for example "list" is refused for
            // File_DropboxConnector.
            return WHITELISTED_TABLE_NAMES[sourceId].Contains(tableName);
        }

        /// <summary>
        /// Returns false without validating the id, so unlike Allow it accepts null.
        /// </summary>
        public bool IncludeInAddData(string sourceId)
        {
            return false;
        }

        public bool IncludeInAddData(string sourceId, string tableName)
        {
            return false;
        }
    }
}
