/*
 * Lists folders, reads one file's metadata and streams file contents from OneDrive through a QWC
 * connector found by the name "File_OneDriveConnectorV2". Each public method converts the client's
 * backslash path to forward slashes and makes sure it has a leading slash. It then adds that path
 * as the "path" parameter on top of the connection's own parameters. Listings and metadata come
 * back as DataTable rows handled in callbacks that fill captured locals, and downloads stream
 * straight into the caller's stream. A UserNotificationException is rethrown unchanged through
 * ThrowOneDriveSpecificException. Entry and exit of each method are written to the trace log.
 */
namespace QvWebStorageProviderConnectorPackage.Services
{
    using System;
    using System.IO;

    using Autofac;

    using QvWebStorageProviderConnectorPackage;
    using QvWebStorageProviderConnectorPackage.QWC;

    using Garvovex.Connectors.SDK.Common.Commands;
    using Garvovex.Connectors.SDK.Common.DataContracts;
    using Garvovex.Connectors.SDK.Common.Metadata;
    using Garvovex.Connectors.SDK.Common.Services;
    using Garvovex.Connectors.SDK.Common.Source;
    using Garvovex.Connectors.WebPackage;
    using Garvovex.Connectors.WebPackage.QWC;

    using System.Data;
    using APIConnectorInterfaces;
    using APIConnectorInterfaces.Exceptions;
    using APIConnectorInterfaces.Interfaces.Connector_Services;

    public class OneDriveStorageProvider : StorageProviderBase
    {
        /// <summary>
        /// Used both by the trace helper and by every ConnectorApiClient call.
        /// </summary>
        private readonly IQwcLogger _logger;

        /// <summary>
        /// Passed through to ConnectorApiClient; the provider never calls it directly.
        /// </summary>
        private readonly IQwcConnectorFactory _qwc;

        #region Ctors

        public OneDriveStorageProvider(IQwcLogger logger, IQwcConnectorFactory qwc)
        {
            _logger = logger;
            _qwc = qwc;            
        }

        #endregion Ctors

        /// <summary>
        /// Calls Trace with no level check, so every caller builds its message string even when
        /// trace output is off.
        /// </summary>
        private void trace(string msg)
        {
            _logger.Trace(this, msg);
        }



        /// <summary>
        /// Gets the directory information.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="sourceConnection">The source connection.</param>
        /// <param name="location">The location.</param>
        /// <param name="idNotUsed">The identifier not used.</param>
        /// <returns>Directory information for to specified location</returns>
        public override DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, ISourceConnection sourceConnection, string location, string idNotUsed)
        {
            trace("GetDirectoryInfo entered, location=" + location);
            var directoryInfo = new DirectoryInformation();

            // Setup the QWC connector parameters
            var connectorId = this.GetSourceId(sourceConnection);
            // "Items" lists the children of the folder given in "path", or the root when "path" is
            // not set.
            var method = "Items";
            var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);

            // Get root folder if path is empty
            if (!string.IsNullOrWhiteSpace(location))
            {
                // Update request to include folder to list
                var folderPath = this.FormatFilePath(location);
                // Example: location "Docs\Q1" becomes "/Docs/Q1"; a blank location skips this
                // block and leaves Location unset.
                folderPath = folderPath.StartsWith("/") ? folderPath : "/" + folderPath;
                parameters["path"] = folderPath;
                directoryInfo.Location = folderPath;
            }

            try
            {
                // Make the call to QWC to direct Office365/SharePoint
                ConnectorApiClient.Call(
                    commandContext,
                    sourceConnection,
                    connectorId,
                    method,
                    parameters,
                    this._logger,
                    this._qwc,
                    (dt) =>
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            // An empty value, including a DBNull that ToString turns into "",
                            // marks the row as a file; a folder with no children still has "0",
                            // which is non-empty.
                            var isFolder = row["folder_childCount"].ToString();

                            var name = row["name"].ToString();                            
                            var parentpath = row["parentReference_path"].ToString();

                            // Strips the prefix: "/drive/root:/Docs/Q1" becomes "/Docs/Q1", and an
                            // item directly under the root gets "".
                            parentpath = parentpath.Replace("/drive/root:", "");


                            if (!String.IsNullOrEmpty(isFolder))
                            {
                                // The folder's path value is the stripped parent path taken from
                                // the row.
                                var folderInfo = new FolderItemInfo(name, parentpath);
                                directoryInfo.Folders.Add(folderInfo);
                            }
                            else
                            {
                                directoryInfo.Files.Add(new NamedItem(name));
                            }
                        }
                        return;
                    });

                // The normal exit is inside the try, after all rows have been added.
                trace("GetDirectoryInfo returning");
                return directoryInfo;
            }
            catch (UserNotificationException ex)
            {
                this.ThrowOneDriveSpecificException(ex, location);
            }

            // The compiler cannot tell that the helper always throws, so a return is still needed
            // after the catch.
            trace("GetDirectoryInfo returning");
            return directoryInfo;
        }

        /// <summary>
        /// Gets the file information.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="sourceConnection">The source connection.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns>File information for the specified file</returns>
        public override FileInformation GetFileInfo(ICommandContext commandContext, ISourceConnection sourceConnection, string filePath)
        {
            trace("GetFileInfo entered, filePath="+filePath);
            string id = null;
            string name = string.Empty;
            Int64 size = 0;

            // Setup the QWC connector parameters
            var connectorId = this.GetSourceId(sourceConnection);
            var method = "Item";
            var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);
            var locationParameter = this.FormatFilePath(filePath);
            // Example: "Docs\a.xlsx" becomes "/Docs/a.xlsx"; the same value is used in the error
            // text of the callback.
            locationParameter = locationParameter.StartsWith("/") ? locationParameter : "/" + locationParameter;
            
            parameters["path"] = locationParameter;
            try
            {
                // Make the call to QWC to direct Office365/SharePoint
                ConnectorApiClient.Call(
                    commandContext,
                    sourceConnection,
                    connectorId,
                    method,
                    parameters,
                    this._logger,
                    this._qwc,
                    (dt) =>
                    {
                        // Zero rows or several rows throw a plain Exception, not a
                        // UserNotificationException, so it passes the catch below and reaches the
                        // caller.
                        if (dt.Rows.Count != 1)
                            throw new Exception("Expecting single result for file " + locationParameter);

                        var row = dt.Rows[0];
                        id = row["id"].ToString();
                        name = row["name"].ToString();
                        // The size must parse as an Int64; an empty or non-numeric value throws
                        // FormatException, which is not caught here.
                        size = Convert.ToInt64(row["size"].ToString());
                        return;
                    });
            }
            catch (UserNotificationException ex)
            {
                this.ThrowOneDriveSpecificException(ex, filePath);
            }

            trace("GetFileInfo returning");
                
            // The name returned is filePath exactly as the caller passed it, with backslashes
            // intact, not the converted locationParameter.
            return new FileInformation(id, filePath, size);
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="sourceConnection">The source connection.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="destinationStream">The destination stream.</param>
        public override void DownloadFile(ICommandContext commandContext, ISourceConnection sourceConnection, string filePath, Stream destinationStream)
        {
            trace("DownloadFile entered, filePath=" + filePath);

            // Setup the QWC connector parameters
            var connectorId = this.GetSourceId(sourceConnection);
            // The connector gets the slash-converted path, but the cache lookup below uses the
            // original filePath.
            var method = "GetRawFileAsBinary";
            var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);
            var path = this.FormatFilePath(filePath);
            // Example: "Docs\a.xlsx" becomes "/Docs/a.xlsx".
            path = path.StartsWith("/") ? path : "/" + path;            
            parameters["path"] = path;

            try
            {
                // With caching on, a cached file is written from the cache; on a miss the
                // connector is called as below.
                if (this.IsCachingEnabled)
                {
                    // Runs before every cache lookup, not once per instance.
                    this.InitializeClientCache();

                    string cachedFileId;
                    // The "as" cast turns a non-byte-array cached value into null, so it counts as
                    // a miss and the connector download runs.
                    var contents = this.GetCachedObject(commandContext, sourceConnection, filePath, out cachedFileId) as byte[];
                    if (contents != null)
                    {
                        // Return the file stream
                        destinationStream.Write(contents, 0, contents.Length);
                        // An early return here skips the closing trace line as well as the
                        // connector call.
                        return;
                    }
                }

                // Get the raw file from Office365/Sharepoint (i.e. not much/any post processing)
                ConnectorApiClient.CallStreamed(
                    commandContext,
                    sourceConnection,
                    connectorId,
                    method,
                    parameters,
                    destinationStream,
                    this._logger,
                    this._qwc);
            }
            catch (UserNotificationException ex)
            {
                // Always throws, so the closing trace below is written only on the connector path.
                this.ThrowOneDriveSpecificException(ex, filePath);
            }
            trace("DownloadFile returning");
        }

        /// <summary>
        /// Gets the source id.
        /// </summary>
        /// <param name="sourceConnection">The source connection.</param>
        /// <returns>Associated source ID for the configured OneDrive connector</returns>
        private string GetSourceId(ISourceConnection sourceConnection)
        {
            // The "as" cast yields null when ConnectionProperties is some other type, and that
            // null is passed on to the lookup.
            return QwcIntegratedHelpers.GetSourceId("File_OneDriveConnectorV2", sourceConnection.ConnectionProperties as Garvovex.Connectors.SDK.Common.DataContracts.ConnectionProperties);
        }

        /// <summary>
        /// Rethrows the same exception without rewriting it, so callers see the connector's own
        /// message.
        /// </summary>
        private void ThrowOneDriveSpecificException(UserNotificationException ex, string path)
        {
            throw ex;
        }
    }
}
