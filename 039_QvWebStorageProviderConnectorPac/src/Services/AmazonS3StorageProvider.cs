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

    /// <summary>
    /// Sends each storage request through the web connector registered as "File_AmazonConnector";
    /// S3 keys are flat, so folders are key prefixes.
    /// </summary>
    public class AmazonS3StorageProvider : StorageProviderBase
    {
        private readonly IQwcLogger _logger;

        private readonly IQwcConnectorFactory _qwc;

        #region Ctors

        public AmazonS3StorageProvider(IQwcLogger logger, IQwcConnectorFactory qwc)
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
            if (_logger.Level <= Common.Logging.LogLevel.Trace)
            {
                _logger.Trace(this, "GetDirectoryInfo: " + location);
            }

            var directoryInfo = new DirectoryInformation();

            try
            {
                // Setup the QWC connector parameters
                var connectorId = this.GetSourceId(sourceConnection);
                var method = "List";
                var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);

                if (!string.IsNullOrEmpty(location))
                {
                    // Removing the \ as these are replaced with NULL when passed to s3api
                    location = location.Replace(@"\", "");

                    if (_logger.Level <= Common.Logging.LogLevel.Trace)
                    {
                        _logger.Trace(this, "GetDirectoryInfo: Cleaned up location: " + location);
                    }
                }

                // Get root folder if path is empty
                if (!string.IsNullOrWhiteSpace(location))
                {
                    // Update request to include folder to list                    
                    parameters["dir"] = location;
                    // Listing is scoped by the "dir" parameter; with no location the bucket root
                    // is listed.
                    directoryInfo.Location = location;
                }

                // Make the call to QWC to direct amazon s3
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
                            var key = string.Empty;

                            try
                            {
                                key = row[@"Key"].ToString();

                                var name = key;
                                if (!string.IsNullOrEmpty(location))
                                {
                                    // Removes every occurrence of the location text, not just the
                                    // prefix; for location "a/" the key "a/b/a/c" becomes "b/c".
                                    name = name.Replace(location, "");
                                }

                                // a folder is the S3 terminology for a Prefix
                                // if the name ends with a slash then assume it's a folder
                                if (name.EndsWith(@"/"))
                                {
                                    // The trimmed name ends in "/" and is used as both name and
                                    // path of the folder.
                                    directoryInfo.Folders.Add(new FolderItemInfo(name, name));
                                    if (_logger.Level <= Common.Logging.LogLevel.Trace)
                                    {
                                        _logger.Trace(this, "GetDirectoryInfo: Processed folder: " + name);
                                    }
                                }
                                else
                                {
                                    directoryInfo.Files.Add(new NamedItem(name));
                                    if (_logger.Level <= Common.Logging.LogLevel.Trace)
                                    {
                                        _logger.Trace(this, "GetDirectoryInfo: Processed file: " + name);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                _logger.Warn(this, e, string.Format("Unexpected Exception while processing {0}: {1}", key, e));
                                // Rethrown after logging so the failure reaches the outer
                                // handlers.
                                throw;
                            }
                        }
                        return;
                    });
            }
            catch (UserNotificationException ex)
            {
                this.ThrowAmazonSpecificException(ex, location);
            }
            catch (Exception ex)
            {
                // Any other failure is only logged, and the method returns whatever was collected
                // so far, possibly an empty listing.
                _logger.Warn(this, ex, string.Format("Unexpected Exception: {0}", ex));
            }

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
            if (_logger.Level <= Common.Logging.LogLevel.Trace)
            {
                _logger.Trace(this, "GetFileInfo: " + filePath);
            }

            string id = string.Empty;
            string name = string.Empty;
            Int64 size = 0;

            try
            {
                // Setup the QWC connector parameters
                var connectorId = this.GetSourceId(sourceConnection);
                var method = "ListObjects";
                var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);

                // drop any leading slash
                filePath = filePath.TrimStart(new char[] { '/' });

                // Removing the \ as these are replaced with NULL when passed to s3api
                filePath = filePath.Replace(@"\", "");

                if (_logger.Level <= Common.Logging.LogLevel.Trace)
                {
                    _logger.Trace(this, "GetFileInfo: Cleaned up filePath: " + filePath);
                }

                // Use the prefix a-la 'what's in this folder?'
                parameters["prefix"] = filePath;

                // Make the call to QWC to direct amazon s3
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
                            // Columns are read by position: column 0 is the key, used as both id
                            // and name, and column 3 is the size.
                            id = row.ItemArray[0].ToString();
                            name = row.ItemArray[0].ToString();
                            // the key is the file path
                            size = Convert.ToInt64(row.ItemArray[3].ToString()); // ListObjects also provides the size
                        }
                        return;
                    });
            }

            catch (UserNotificationException ex)
            {
                this.ThrowAmazonSpecificException(ex, filePath);
            }
            catch (Exception ex)
            {
                // Non-notification failures are only logged, so a failed lookup returns an empty
                // id and name with size zero.
                _logger.Warn(this, ex, string.Format("Unexpected Exception: {0}", ex));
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
            if (_logger.Level <= Common.Logging.LogLevel.Trace)
            {
                _logger.Trace(this, "DownloadFile: " + filePath);
            }

            // Setup the QWC connector parameters
            var connectorId = this.GetSourceId(sourceConnection);
            var method = "GetRawObject";
            var parameters = WebPackageConnectorHelper.GetAllParameters(sourceConnection.ConnectionProperties);

            try
            {
                // drop any leading slash
                filePath = filePath.TrimStart(new char[] { '/' });

                // Removing the \ as these are replaced with NULL when passed to s3api
                filePath = filePath.Replace(@"\", "");

                if (_logger.Level <= Common.Logging.LogLevel.Trace)
                {
                    _logger.Trace(this, "GetFileInfo: Cleaned up filePath: " + filePath);
                }

                parameters["objectKey"] = filePath;

                // Caching is refused with NotSupportedException, but the general catch below only
                // logs it, so the download returns with an empty stream.
                if (this.IsCachingEnabled)
                {
                    _logger.Warn(this, "Caching is not implemented yet!");

                    throw new NotSupportedException("Caching is not implemented yet!");
                }

                // Get the raw file from amazon s3 (i.e. not much/any post processing)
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
                this.ThrowAmazonSpecificException(ex, filePath);
            }
            catch (Exception ex)
            {
                // Swallowing failures here means a download error leaves the destination stream
                // partly written or empty without the caller being told.
                _logger.Warn(this, ex, string.Format("Unexpected Exception: {0}", ex));
            }
        }

        /// <summary>
        /// Gets the source id.
        /// </summary>
        /// <param name="sourceConnection">The source connection.</param>
        /// <returns>Associated source ID for the configured Amazon S3 connector</returns>
        private string GetSourceId(ISourceConnection sourceConnection)
        {
            return QwcIntegratedHelpers.GetSourceId("File_AmazonConnector", sourceConnection.ConnectionProperties as Garvovex.Connectors.SDK.Common.DataContracts.ConnectionProperties);
        }

        private void ThrowAmazonSpecificException(Garvovex.Connectors.SDK.Common.Commands.UserNotificationException ex, string path)
        {
            // Logs and rethrows the same exception; "throw ex" resets its stack trace.
            _logger.Warn(this, ex, string.Format("Unexpected UserNotificationException: {0}", ex));

            throw ex;
        }
    }
}
