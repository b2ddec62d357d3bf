/*
 * Lists folders, reads one file's metadata and streams file contents from Dropbox through a QWC
 * connector found by the name "File_DropboxConnector". Each public method starts from the
 * connection's own parameters and adds one path entry. Metadata calls pass a row callback to
 * ConnectorApiClient.Call that fills captured locals, and downloads use CallStreamed to write into
 * the caller's stream. Client paths use backslashes: FormatFilePath turns them into forward
 * slashes for the connector, and FormatClientPath turns returned folder paths back. A
 * UserNotificationException from any call goes through ThrowDropboxSpecificException, which
 * rewrites Dropbox JSON errors into readable messages.
 */
namespace QvWebStorageProviderConnectorPackage.Services
{
    using System;
    using System.IO;
    using System.Data;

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

    using APIConnectorInterfaces;
    using APIConnectorInterfaces.Exceptions;
    using APIConnectorInterfaces.Interfaces.Connector_Services;

    using Newtonsoft.Json.Linq;

    public class DropboxStorageProvider : StorageProviderBase
    {
        /// <summary>
        /// Handed to every ConnectorApiClient call; this class writes no log entries of its own.
        /// </summary>
        private readonly IQwcLogger _logger;

        /// <summary>
        /// Passed through to ConnectorApiClient together with the logger; the provider never calls
        /// it directly.
        /// </summary>
        private readonly IQwcConnectorFactory _qwc;

        #region Ctors

        /// <summary>
        /// Stores both dependencies as given, with no null checks.
        /// </summary>
        public DropboxStorageProvider(IQwcLogger logger, IQwcConnectorFactory qwc)
        {
            _logger = logger;
            _qwc = qwc;
        }

        #endregion Ctors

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
            // Location stays unset for a blank location, so the result then describes the root.
            var directoryInfo = new DirectoryInformation();

            // Setup the QWC connector parameters
            var connectorId = this.GetSourceId(sourceConnection);
            var method = "List";
            // The dropboxFolder entry below is added to this parameter set, so the request carries
            // the connection settings and the folder together.
            var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);

            // Get root folder if path is empty
            if (!string.IsNullOrWhiteSpace(location))
            {
                // Update request to include folder to list
                var folderPath = this.FormatFilePath(location);
                // Example: location "Reports\2020" becomes "Reports/2020" and then
                // "/Reports/2020"; a value that already starts with "/" is kept as is.
                folderPath = folderPath.StartsWith("/") ? folderPath : "/" + folderPath;
                parameters["dropboxFolder"] = folderPath;
                // Location is reported in forward-slash form, while the folder entries added below
                // are converted to backslash client form.
                directoryInfo.Location = folderPath;
            }

            // Only UserNotificationException is caught; any other exception from the call or from
            // the row callback reaches the caller unchanged.
            try
            {
                // Make the call to QWC to direct dropbox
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
                        // The callback gets the connector's DataTable and fills directoryInfo,
                        // which the lambda captures.
                        foreach (DataRow row in dt.Rows)
                        {
                            // Each row must have tag, name, path_display and id columns; the
                            // DataRow indexer throws for a missing column name.
                            var tag = row["tag"].ToString();
                            var name = row["name"].ToString();
                            var clientPath = row["path_display"].ToString();
                            var id = row["id"].ToString();

                            // The tag comparison is exact and case-sensitive, and a row with any
                            // other tag value is skipped.
                            if (tag == "folder")
                            {
                                // The folder's path is the display path in client form:
                                // "/Reports/2020" becomes "\Reports\2020", which the client can
                                // send back as a location.
                                var folderInfo = new FolderItemInfo(name, this.FormatClientPath(clientPath));
                                directoryInfo.Folders.Add(folderInfo);
                            }
                            else if (tag == "file")
                            {
                                // Only the file's name is kept; its path and id are not stored.
                                directoryInfo.Files.Add(new NamedItem(name));
                            }
                        }
                        return;
                    });
            }
            catch (UserNotificationException ex)
            {
                this.ThrowDropboxSpecificException(ex, location);
            }

            // ThrowDropboxSpecificException always throws, so this line is reached only after a
            // successful call.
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
            // If the connector returns no rows, these defaults come back: an empty id and name and
            // a size of 0.
            string id = string.Empty;
            string name = string.Empty;
            Int64 size = 0;

            // Setup the QWC connector parameters
            var connectorId = this.GetSourceId(sourceConnection);
            var method = "Metadata";
            var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);
            // Only backslashes are swapped here and no leading slash is added: "\Reports\a.csv"
            // becomes "/Reports/a.csv", and "a.csv" stays "a.csv".
            parameters["dropboxPath"] = this.FormatFilePath(filePath);
            try
            {
                // Make the call to QWC to direct dropbox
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
                        // Each row overwrites the locals, so if several rows come back, the last
                        // one is returned.
                        foreach (DataRow row in dt.Rows)
                        {
                            id = row["id"].ToString();
                            name = row["name"].ToString();
                            // The size must parse as an Int64; an empty or non-numeric value makes
                            // Convert.ToInt64 throw FormatException, and the catch below does not
                            // handle it.
                            size = Convert.ToInt64(row["size"].ToString());
                        }
                        return;
                    });
            }
            catch (UserNotificationException ex)
            {
                this.ThrowDropboxSpecificException(ex, filePath);
            }

            return new FileInformation(id, name, size);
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
            // Setup the QWC connector parameters
            var connectorId = this.GetSourceId(sourceConnection);
            var method = "GetRawFileAsBinary";
            var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);
            // The connector gets the slash-converted path, but the cache lookup below uses the
            // original filePath.
            parameters["dropboxPath"] = this.FormatFilePath(filePath);

            try
            {
                // With caching on, a cached file is written from the cache; on a miss the
                // connector is called as below.
                if (this.IsCachingEnabled)
                {
                    // Runs before every cache lookup, not once per instance.
                    this.InitializeClientCache();

                    var cachedFileId = string.Empty;
                    // The "as" cast turns a cached value that is not a byte array into null, so it
                    // counts as a miss and the connector download runs.
                    var contents = this.GetCachedObject(commandContext, sourceConnection, filePath, out cachedFileId) as byte[];
                    if (contents != null)
                    {
                        // Return the file stream
                        destinationStream.Write(contents, 0, contents.Length);
                        // Returning here skips the connector call and leaves the stream position
                        // just after the written bytes.
                        return;
                    }
                }

                // Get the raw file from dropbox (i.e. not much/any post processing)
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
                // This rethrows in one form or another, so a failed download never returns
                // normally.
                this.ThrowDropboxSpecificException(ex, filePath);
            }
        }

        /// <summary>
        /// Gets the source id.
        /// </summary>
        /// <param name="sourceConnection">The source connection.</param>
        /// <returns>Associated source ID for the configured Dropbox connector</returns>
        private string GetSourceId(ISourceConnection sourceConnection)
        {
            // The "as" cast yields null when ConnectionProperties is some other type, and that
            // null is passed on to the lookup.
            return QwcIntegratedHelpers.GetSourceId("File_DropboxConnector", sourceConnection.ConnectionProperties as Garvovex.Connectors.SDK.Common.DataContracts.ConnectionProperties);
        }

        /// <summary>
        /// These constants follow the shape of a Dropbox error body, for example {"error": {".tag":
        /// "path", "path": {".tag": "not_found"}}}.
        /// </summary>
        private const string DropboxErrorTagName = ".tag";
        private const string DropboxErrorTypePath = "path";
        private const string DropboxErrorTypeReasonNotFound = "not_found";

        /// <summary>
        /// Always throws: either a new exception with friendly text or the original ex.
        /// </summary>
        private void ThrowDropboxSpecificException(Garvovex.Connectors.SDK.Common.Commands.UserNotificationException ex, string path)
        {
            // Stays null unless both a recognised error type and a reason are found.
            string friendlyMessage = null;
            try
            {
                // JObject.Parse throws for a message that is not a JSON object; the empty catch
                // then leaves friendlyMessage null.
                JObject json = JObject.Parse(ex.Message);
                if (json != null)
                {
                    // json.Property returns the JProperty, and its First token is the value of
                    // "error".
                    var jsonError = json.Property("error");
                    if (jsonError != null)
                    {
                        var errorType = string.Empty;
                        var errorReason = string.Empty;

                        // Indexing the "error" value by ".tag" gives the error type; if that value
                        // is not an object, the indexer throws and the catch below handles it.
                        var jsonErrorType = jsonError.First[DropboxErrorTagName];
                        if (jsonErrorType!=null)
                            errorType = jsonErrorType.Value<string>();
                        if (!string.IsNullOrWhiteSpace(errorType))
                        {
                            // The reason is nested under a key named after the type: for type
                            // "path" it reads error.path[".tag"].
                            var jsonReason = jsonError.First[errorType];
                            if (jsonReason != null)
                            {
                                var jsonErrorReason = jsonReason[DropboxErrorTagName];
                                if (jsonErrorReason != null)
                                    errorReason = jsonErrorReason.Value<string>();
                            }
                        }

                        // Using the example above, type "path" with reason "not_found" picks
                        // PathNotFoundTemplate, filled with the caller's path.
                        if (errorType == DropboxErrorTypePath && errorReason == DropboxErrorTypeReasonNotFound)
                        {
                            friendlyMessage = string.Format(Resources.PathNotFoundTemplate, path);
                        }
                        else if (!string.IsNullOrWhiteSpace(errorType) && !string.IsNullOrWhiteSpace(errorReason))
                        {
                            // Any other type and reason that are both non-blank go into the
                            // general template together with the path.
                            friendlyMessage = string.Format(Resources.GeneralErrorTemplate, path, errorType, errorReason);
                        }
                    }
                }
            }
            catch { }

            // If the message was not JSON, or the type or reason was missing, the original
            // exception is rethrown.
            if (friendlyMessage != null)
            {
                // The new exception carries only the friendly text built above.
                throw new Garvovex.Connectors.SDK.Common.Commands.UserNotificationException(friendlyMessage, null);
            }
            else throw ex;
        }
    }
}
