/*
 * Lists folders, reads file metadata and streams file contents for Dropbox by calling the
 * functions List, Metadata and GetRawFileAsBinary on a fixed web connector. Each method starts
 * from all of the connection's parameters, adds a Dropbox path or folder parameter, and makes the
 * call through WspConnectorApiClient with the source filter, logger and connector factory given at
 * construction. Results come back as a DataTable handled in a callback. Any failure is turned into
 * a Dropbox-specific exception using the requested path.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Newtonsoft.Json.Linq;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
    public class DropboxStorageProvider : StorageProviderBase
    {
        private readonly IQwcLogger _logger;
        private readonly IQwcConnectorFactory _qwc;
        private readonly ISourceFilter _sourceFilter;

        public DropboxStorageProvider(IQwcLogger logger, IQwcConnectorFactory qwc, ISourceFilter sourceFilter)
        {
            _logger = logger;
            _qwc = qwc;
            _sourceFilter = sourceFilter;
        }

        /// <summary>
        /// The id argument is ignored; Dropbox is addressed by path. Leaving the location empty
        /// sends no dropboxFolder parameter and leaves Location on the result unset.
        /// </summary>
        public override DirectoryInformation GetDirectoryInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties,
            string location, string idNotUsed)
        {
            var directoryInfo = new DirectoryInformation();

            // call wsp
            var connectorName = "File_DropboxConnector";
            var connectorId = connectorName.GetConnectorId();
            var functionName = "List";
            var qsParameters = connectionProperties.GetAllParameters();
            // After FormatFilePath, a leading slash is added when missing, so a result of
            // "Reports/2020" is sent as "/Reports/2020". The same value becomes the Location
            // reported back.
            if (!string.IsNullOrWhiteSpace(location))
            {
                var locationParameter = location.FormatFilePath();
                locationParameter = locationParameter.StartsWith("/") ? locationParameter : "/" + locationParameter;
                qsParameters["dropboxFolder"] = locationParameter;
                directoryInfo.Location = locationParameter;
            }

            try
            {
                // The callback fills directoryInfo directly, so the listing is complete only when
                // Call has run it before returning.
                WspConnectorApiClient.Call(_sourceFilter, engineCallContext, connectorId, connectorName, functionName, qsParameters, _logger, _qwc,
                    (dt) =>
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            //--- row looks like this (/folder/nestedFolder)
                            //.tag = folder
                            //.id = id:mRHQQUT5VUAAAAAAAAAAAg
                            //.path_display = /folder/nestedFolder
                            //.name = nestedFolder

                            //--- row looks like this (/folder/nestedFolder/file.txt)
                            //.tag = file
                            //.name = file.txt
                            //.path_display = /folder/nestedFolder/file.txt
                            //.id = id:3Qd_CLlztW4AAAAAAAAUGA
                            //.size = 41

                            var tag = row["tag"].ToString();
                            var name = row["name"].ToString();
                            var path_display = row["path_display"].ToString();
                            var id = row["id"].ToString();

                            // Rows are sorted by their tag column. Folders keep their display
                            // path, converted by FormatClientPath, for later navigation. Files
                            // keep only their name, and rows with any other tag are dropped.
                            if (tag == "folder")
                            {
                                directoryInfo.Folders.Add(new FolderItemInfo(name, path_display.FormatClientPath()));
                            }
                            else if (tag == "file")
                            {
                                directoryInfo.Files.Add(new NamedItem(name));
                            }
                        }
                    });
            }
            catch (Exception ex)
            {
                // The false argument is passed through to the exception helper, together with the
                // requested location.
                ex.ThrowDropboxSpecificException(location, _logger, false);
            }

            return directoryInfo;
        }

        /// <summary>
        /// Asks the Metadata function for a single path. The defaults (empty id, empty name, size
        /// 0) are returned as they are if the table has no rows.
        /// </summary>
        public override FileInformation GetFileInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath)
        {
            var id = string.Empty;
            var name = string.Empty;
            var size = 0L;

            // call wsp
            var connectorName = "File_DropboxConnector";
            var connectorId = connectorName.GetConnectorId();
            var functionName = "Metadata";
            var qsParameters = connectionProperties.GetAllParameters();
            qsParameters["dropboxPath"] = filePath.FormatFilePath();

            try
            {
                WspConnectorApiClient.Call(_sourceFilter, engineCallContext, connectorId, connectorName, functionName, qsParameters, _logger, _qwc,
                    (dt) =>
                    {
                        //--- row looks like this (/folder/nestedFolder/file.txt)
                        //.tag = file
                        //.name = file.txt
                        //.path_display = /folder/nestedFolder/file.txt
                        //.id = id:3Qd_CLlztW4AAAAAAAAUGA
                        //.size = 41

                        foreach (DataRow row in dt.Rows)
                        {
                            // Every row overwrites the values, so if several rows come back, the
                            // last one wins.
                            id = row["id"].ToString();
                            name = row["name"].ToString();
                            // The size column is read as text and converted, so a missing or
                            // non-numeric size makes this throw inside the call.
                            size = Convert.ToInt64(row["size"].ToString());
                        }
                    });
            }
            catch (Exception ex)
            {
                ex.ThrowDropboxSpecificException(filePath, _logger, false);
            }

            return new FileInformation(id, name, size);
        }

        /// <summary>
        /// File bytes are written straight into destinationStream by CallStreamed. Nothing is
        /// buffered or returned here, and the caller owns the stream.
        /// </summary>
        public override void DownloadFileEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath, Stream destinationStream)
        {
            // call wsp
            var connectorName = "File_DropboxConnector";
            var connectorId = connectorName.GetConnectorId();
            var functionName = "GetRawFileAsBinary";
            var qsParameters = connectionProperties.GetAllParameters();
            qsParameters["dropboxPath"] = filePath.FormatFilePath();

            try
            {
                // The path gets FormatFilePath but, unlike in the listing, no leading slash is
                // added.
                WspConnectorApiClient.CallStreamed(_sourceFilter, engineCallContext, connectorId, connectorName, functionName, qsParameters, destinationStream, _logger, _qwc);
            }
            catch (Exception ex)
            {
                ex.ThrowDropboxSpecificException(filePath, _logger, false);
            }
        }
    }
}
