/*
 * Lists folders, reads item metadata and streams file bytes for OneDrive through a fixed web
 * connector, calling the functions Items, Item and GetRawFileAsBinary. Every method normalises the
 * requested path to start with a slash, sends it as the "path" parameter along with all connection
 * parameters, and calls through WspConnectorApiClient. Errors pass to ThrowDefaultException, which
 * throws a "Not found" error for HTTP 404, a user notification carrying the response body when
 * there is one, and otherwise the original exception. Entry and exit are traced.
 */
using System;
using System.Data;
using System.IO;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
    public class OneDriveStorageProvider : StorageProviderBase
    {
        private readonly IQwcLogger _logger;
        private readonly IQwcConnectorFactory _qwc;
        private readonly ISourceFilter _sourceFilter;

        public OneDriveStorageProvider(IQwcLogger logger, IQwcConnectorFactory qwc, ISourceFilter sourceFilter)
        {
            _logger = logger;
            _qwc = qwc;
            _sourceFilter = sourceFilter;
        }

        /// <summary>
        /// Every trace goes to the logger regardless of its level.
        /// </summary>
        private void trace(string msg)
        {
            _logger.Trace(this, msg);
        }

        /// <summary>
        /// The id is ignored; OneDrive is addressed by path only.
        /// </summary>
        public override DirectoryInformation GetDirectoryInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string location, string idNotUsed)
        {
            trace("GetDirectoryInfo entered, location=" + location);

            var directoryInfo = new DirectoryInformation();

            // call wsp
            var connectorName = "File_OneDriveConnectorV2"; // NOTE WSP HARDCODED (for backward compatibility)
            var connectorId = connectorName.GetConnectorId();
            var functionName = "Items";
            var qsParameters = connectionProperties.GetAllParameters();
            // An empty location sends no path parameter and leaves Location unset. Otherwise
            // "Docs" becomes "/Docs" after FormatFilePath, and that value is also reported as
            // Location.
            if (!string.IsNullOrWhiteSpace(location))
            {
                var locationParameter = location.FormatFilePath();
                locationParameter = locationParameter.StartsWith("/") ? locationParameter : "/" + locationParameter;
                qsParameters["path"] = locationParameter;
                directoryInfo.Location = locationParameter;
            }

            try
            {
                WspConnectorApiClient.Call(_sourceFilter, engineCallContext, connectorId, connectorName, functionName, qsParameters, _logger, _qwc,
                    (dt) =>
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            // if it is a FILE then there will be NO "folder_childCount"
                            var folderChildCount = row["folder_childCount"].ToString();
                            // Only folder rows have a child count, so an empty folder_childCount
                            // marks a file.
                            var name = row["name"].ToString();

                            // Every "/drive/root:" is removed, so "/drive/root:/Docs" becomes
                            // "/Docs"; this parent path is what the folder entry stores.
                            var parentReference_path = row["parentReference_path"].ToString().Replace("/drive/root:", "");

                            if (!String.IsNullOrEmpty(folderChildCount))
                            {
                                // note: additional data is [id] & [folder_childCount]
                                directoryInfo.Folders.Add(new FolderItemInfo(name, parentReference_path));
                            }
                            else
                            {
                                directoryInfo.Files.Add(new NamedItem(name));
                            }
                        }
                    });

                trace("GetDirectoryInfo returning");
                // The result is returned from inside the try because ThrowDefaultException always
                // throws, so a failed call never reaches the code after the catch.
                return directoryInfo;
            }
            catch (Exception ex)
            {
                ex.ThrowDefaultException(location);
            }

            trace("GetDirectoryInfo returning");
            return directoryInfo;
        }

        /// <summary>
        /// The path is sent as a slash-prefixed value, and the table must hold exactly one row.
        /// </summary>
        public override FileInformation GetFileInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath)
        {
            trace("GetFileInfo entered, filePath=" + filePath);

            string id = null;
            string name = string.Empty;
            long size = 0;

            // call wsp
            var connectorName = "File_OneDriveConnectorV2"; // NOTE WSP HARDCODED (for backward compatibility)
            var connectorId = connectorName.GetConnectorId();
            var functionName = "Item";
            var qsParameters = connectionProperties.GetAllParameters();
            // Same normalisation as the listing, e.g. "Docs/a.csv" is sent as "/Docs/a.csv".
            string locationParameter = filePath.FormatFilePath();
            locationParameter = locationParameter.StartsWith("/") ? locationParameter : "/" + locationParameter;
            qsParameters["path"] = locationParameter;

            try
            {
                WspConnectorApiClient.Call(_sourceFilter, engineCallContext, connectorId, connectorName, functionName, qsParameters, _logger, _qwc,
                    (dt) =>
                    {
                        // Zero or several matches throw inside the call. The error then goes
                        // through ThrowDefaultException, which rethrows it unless it carries
                        // web-error details.
                        if (dt.Rows.Count != 1) throw new Exception("Expecting single result for file " + locationParameter);

                        DataRow row = dt.Rows[0];

                        id = row["id"].ToString();
                        name = row["name"].ToString();
                        size = Convert.ToInt64(row["size"].ToString());
                    });
            }
            catch (Exception ex)
            {
                ex.ThrowDefaultException(filePath);
            }

            trace("GetFileInfo returning");
            // The returned name is the caller's filePath, not the name column read above.
            return new FileInformation(id, filePath, size);
        }

        /// <summary>
        /// Streams the raw file bytes into the caller's stream, using the same path normalisation
        /// as the other methods.
        /// </summary>
        public override void DownloadFileEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath, Stream destinationStream)
        {
            trace("DownloadFile entered, filePath=" + filePath);

            // call wsp
            var connectorName = "File_OneDriveConnectorV2"; // NOTE WSP HARDCODED (for backward compatibility)
            var connectorId = connectorName.GetConnectorId();
            var functionName = "GetRawFileAsBinary";
            var qsParameters = connectionProperties.GetAllParameters();
            string locationParameter = filePath.FormatFilePath();
            locationParameter = locationParameter.StartsWith("/") ? locationParameter : "/" + locationParameter;
            qsParameters["path"] = locationParameter;

            try
            {
                WspConnectorApiClient.CallStreamed(_sourceFilter, engineCallContext, connectorId, connectorName, functionName, qsParameters, destinationStream, _logger, _qwc);
            }
            catch (Exception ex)
            {
                // The original filePath, not the normalised one, is passed to the exception
                // helper.
                ex.ThrowDefaultException(filePath);
            }

            trace("DownloadFile returning");
        }
    }
}
