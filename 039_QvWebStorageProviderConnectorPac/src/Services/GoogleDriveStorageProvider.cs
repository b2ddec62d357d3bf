/*
 * Serves directory listings, file metadata and file downloads for the Google Drive source by
 * calling named tables of the web connector API through QWC.ConnectorApiClient. Directory listing
 * sends the given id as folderId, while metadata and download trim leading slashes from filePath
 * and send the rest as fileId. Each method resolves the source id from the connection, copies all
 * connection parameters and adds the one it needs. ThrowGoogleDriveSpecificException turns a
 * UserNotificationException carrying Google's JSON error into a shorter code-plus-message error;
 * any other exception is logged as a warning and rethrown.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Newtonsoft.Json.Linq;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.WebPackage;
using Garvovex.Connectors.WebPackage.QWC;
using System;
using System.IO;

namespace QvWebStorageProviderConnectorPackage.Services
{
    public class GoogleDriveStorageProvider : QvWebStorageProviderConnectorPackage.Services.StorageProviderBase
    {
        /// <summary>
        /// Logger and connector factory are passed through to every ConnectorApiClient call.
        /// </summary>
        readonly IQwcLogger _logger;
        readonly IQwcConnectorFactory _qwc;

        public GoogleDriveStorageProvider(
            IQwcLogger logger, 
            Garvovex.Connectors.WebPackage.QWC.IQwcConnectorFactory qwc)
        {
            _logger = logger;
            _qwc = qwc;
        }

        /// <summary>
        /// Lists one folder's subfolders and files. The id selects the folder to list; location is
        /// only echoed back and used to build each child's location.
        /// </summary>
        public override DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, ISourceConnection sourceConnection, string location, string id)
        {
            // The trace text is only concatenated when the logger level is at or below Trace.
            if (_logger.Level <= APIConnectorInterfaces.Interfaces.Core.LogLevel.Trace) _logger.Trace(this, "GetDirectoryInfo: location=" + location + ", id=" + id);
            var directoryInfo = new DirectoryInformation();
            // Tells the caller that the listed items are addressed by id rather than by path.
            directoryInfo.UsesId = true;

            try
            {
                var sourceId = GetSourceId(sourceConnection);
                var tableName = "ListFoldersAndFiles";
                var parameters = Garvovex.Connectors.WebPackage.WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);
                // Both values must be non-blank for the request to target a folder; otherwise no
                // folderId is sent, and Location and Id stay unset.
                if (!string.IsNullOrWhiteSpace(location) && !string.IsNullOrWhiteSpace(id))
                {
                    directoryInfo.Location = location;
                    directoryInfo.Id = id;
                    parameters["folderId"] = id;
                    if (_logger.Level <= APIConnectorInterfaces.Interfaces.Core.LogLevel.Trace) _logger.Trace(this, "GetDirectoryInfo: using table=" + tableName + ", folderId=" + id);
                }

                // The callback receives the DataTable returned for ListFoldersAndFiles and reads
                // its id, title and mimeType columns.
                QWC.ConnectorApiClient.Call(
                    commandContext,
                    sourceConnection,
                    sourceId,
                    tableName,
                    parameters,
                    _logger, _qwc,
                    dt =>
                    {
                        // "id", "title", "mimeType"
                        foreach (System.Data.DataRow r in dt.Rows)
                        {
                            var id_i = r["id"].ToString();
                            var title_i = r["title"].ToString();
                            // Child locations use a backslash separator: location "\Reports" and
                            // title "Q1" give "\Reports\Q1"; with an empty location the result
                            // starts with a single backslash.
                            var location_i = location + "\\" + title_i;
                            var mimeType_i = r["mimeType"].ToString();
                            // The folder MIME type marks subfolders. Any other type beginning with
                            // application/vnd.google-apps. is skipped, and everything else is
                            // listed as a file.
                            if (mimeType_i == "application/vnd.google-apps.folder")
                            {
                                directoryInfo.Folders.Add(new FolderItemInfo(id_i, title_i, location_i));
                            }
                            else if (!mimeType_i.StartsWith("application/vnd.google-apps."))
                            {
                                directoryInfo.Files.Add(new NamedItem(id_i, title_i));
                            }
                        }
                    });

            }
            catch (UserNotificationException usex)
            {
                // This call always throws; the folder id takes priority over location in the
                // logged path.
                ThrowGoogleDriveSpecificException(usex, location, id);
            }
            catch (Exception ex)
            {
                // Logs the full exception text, then rethrows with the original stack trace.
                _logger.Warn(this, ex, string.Format("Unexpected Exception: {0}", ex));
                throw;
            }

            return directoryInfo;
        }

        /// <summary>
        /// Fetches the id, title and size of one file from the FileMetadata table, using filePath
        /// as the file id.
        /// </summary>
        public override FileInformation GetFileInfo(ICommandContext commandContext, ISourceConnection sourceConnection, string filePath)
        {
            if (_logger.Level <= APIConnectorInterfaces.Interfaces.Core.LogLevel.Trace) _logger.Trace(this, "GetFileInfo: filePath=" + filePath);

            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new InvalidOperationException("Null or empty filePath");
            }

            // Leading slashes are removed, so "/abc" and "abc" both send fileId "abc".
            filePath = filePath.TrimStart('/');

            var sourceId = GetSourceId(sourceConnection);

            var tableName = "FileMetadata";
            var parameters = Garvovex.Connectors.WebPackage.WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);

            var id = string.Empty;
            var name = string.Empty;
            // These locals are assigned inside the callback and read after the call returns.
            long size = 0;

            try
            {
                parameters["fileId"] = filePath;

                QWC.ConnectorApiClient.Call(
                    commandContext,
                    sourceConnection,
                    sourceId,
                    tableName,
                    parameters,
                    _logger, _qwc,
                    dt =>
                    {
                        // Zero rows or several rows are both rejected.
                        if (dt.Rows.Count != 1) { throw new InvalidOperationException("Did not find exactly one result for " + filePath); }
                        var row0 = dt.Rows[0];
                        id = row0["id"].ToString();
                        name = row0["title"].ToString();
                        // fileSize is converted from its text form; empty or non-numeric text
                        // makes Convert.ToInt64 throw.
                        size = Convert.ToInt64(row0["fileSize"].ToString());
                    });

            }
            catch (UserNotificationException usex)
            {
                // filePath is passed as the location argument, so it becomes the logged path.
                ThrowGoogleDriveSpecificException(usex, filePath);
            }
            catch (Exception ex)
            {
                _logger.Warn(this, ex, string.Format("Unexpected Exception: {0}", ex));
                throw;
            }

            return new FileInformation(id, name, size);
        }

        /// <summary>
        /// Streams the raw bytes of one file, addressed by id, into destinationStream; the stream
        /// is written to here but not opened or closed.
        /// </summary>
        public override void DownloadFile(ICommandContext commandContext, ISourceConnection sourceConnection, string filePath, Stream destinationStream)
        {
            if (_logger.Level <= APIConnectorInterfaces.Interfaces.Core.LogLevel.Trace) _logger.Trace(this, "DownloadFile: " + filePath);

            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new InvalidOperationException("Null or empty filePath");
            }

            filePath = filePath.TrimStart('/');

            var sourceId = GetSourceId(sourceConnection);

            var tableName = "GetRawFileByIdAsBinary";
            var parameters = Garvovex.Connectors.WebPackage.WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);

            try
            {
                parameters["fileId"] = filePath;

                if (IsCachingEnabled)
                {
                    _logger.Warn(this, "Caching is not implemented yet!");
                    throw new NotImplementedException("Caching is not implemented yet!");
                }

                // Unlike Call, there is no DataTable callback; the response goes straight into
                // destinationStream.
                QWC.ConnectorApiClient.CallStreamed(
                    commandContext,
                    sourceConnection,
                    sourceId,
                    tableName,
                    parameters,
                    destinationStream,
                    _logger, _qwc);
            }
            catch (UserNotificationException usex)
            {
                ThrowGoogleDriveSpecificException(usex, filePath);
            }
            catch (Exception ex)
            {
                _logger.Warn(this, ex, string.Format("Unexpected Exception: {0}", ex));
                throw;
            }
        }

        /// <summary>
        /// Passes StorageProviderSourceIds.GoogleDrive to the helper together with the connection
        /// properties; properties that are not ConnectionProperties arrive as null through the as
        /// cast.
        /// </summary>
        private string GetSourceId(ISourceConnection sourceConnection)
        {
            return QwcIntegratedHelpers.GetSourceId(StorageProviderSourceIds.GoogleDrive, sourceConnection.ConnectionProperties as Garvovex.Connectors.SDK.Common.DataContracts.ConnectionProperties);
        }

        /// <summary>
        /// Always ends in a throw: either a new UserNotificationException holding "code message"
        /// taken from Google's JSON error body, or the original exception when no such text can be
        /// extracted.
        /// </summary>
        private void ThrowGoogleDriveSpecificException(UserNotificationException ex, string location, string id = null)
        {
            var path = id ?? location ?? "unknown path";
            _logger.Warn(this, ex, string.Format("{0}: {1}, path={2}", nameof(UserNotificationException), ex, path));
            string errorMessage = null;
            try
            {
                // Non-JSON messages make Parse throw; the empty catch below swallows that, and
                // errorMessage stays null.
                var jObject = JObject.Parse(ex.Message);

                if (jObject != null)
                {
                    // "{\"error\":{\"errors\":[{\"domain\":\"global\",\"reason\":\"notFound\",\"message\":\"File not found: 1xmCs6IKdSIGEqVNdGsM332minU31So5EHFJXNAbKaK4.\",\"locationType\":\"parameter\",\"location\":\"fileId\"}],\"code\":404,\"message\":\"File not found: 1xmCs6IKdSIGEqVNdGsM332minU31So5EHFJXNAbKaK4.\"}}"
                    //              {
                    //                    "error": {
                    //                          "errors": [
                    //                               {
                    //                                   "domain": "global",
                    //                                   "reason": "notFound",
                    //                                   "message": "File not found: 1xmCs6IKdSIGEqVNdGsM332minU31So5EHFJXNAbKaK4.",
                    //                                   "locationType": "parameter",
                    //                                   "location": "fileId"
                    //                               }
                    //                          ],
                    //                          "code": 404,
                    //                          "message": "File not found: 1xmCs6IKdSIGEqVNdGsM332minU31So5EHFJXNAbKaK4."
                    //                      }
                    //                 }

                    var errorProperty = jObject.Property("error");
                    if (errorProperty != null)
                    {
                        // First is the property's value, the inner error object. A missing message
                        // or code formats as empty text, and a non-object error value throws here
                        // and is swallowed. Example: code 404 with message "File not found" gives
                        // "404 File not found".
                        var message = ((JToken)errorProperty).First["message"];
                        var code = ((JToken)errorProperty).First["code"];
                        errorMessage = string.Format("{0} {1}", code, message);
                    }
                }
            }
            catch { }


            if (errorMessage != null)
            {
                // The original exception is not attached; only its extracted text is kept.
                throw new UserNotificationException(errorMessage, null);
            }

            // Reached when parsing failed or the JSON has no top-level error property.
            throw ex;
        }
    }
}
