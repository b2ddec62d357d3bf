/*
 * Lists, describes and downloads Amazon S3 objects by running tables on the File_AmazonS3Connector
 * connector through WspConnectorApiClient. Each operation uses its own table: List for a folder
 * listing, ListObjects for file details and GetRawObject for the content. Every method starts from
 * all parameters of the connection and adds one entry built from the cleaned-up path: dir, prefix
 * or objectKey. The reply arrives through a data-table callback, or for downloads is written
 * straight into the caller's stream. Failures inside the try blocks go to
 * GeneralHelpers.ThrowDefaultException together with the path.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.WebPackage.Wsp;
using Garvovex.Connectors.WebPackage.QWC;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
    public class AmazonS3StorageProvider : StorageProviderBase
    {
        private readonly IQwcLogger _logger;
        private readonly IQwcConnectorFactory _qwc;
        private readonly ISourceFilter _sourceFilter;

        public AmazonS3StorageProvider(IQwcLogger logger, IQwcConnectorFactory qwc, ISourceFilter sourceFilter)
        {
            _logger = logger;
            _qwc = qwc;
            _sourceFilter = sourceFilter;
        }

        /// <summary>
        /// idNotUsed is ignored. The listing is built up in result by the callback and returned
        /// after the connector call finishes.
        /// </summary>
        public override DirectoryInformation GetDirectoryInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string location, string idNotUsed)
        {
            if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
            {
                _logger.Trace(this, "GetDirectoryInfo: " + location);
            }

            var result = new DirectoryInformation();

            try
            {
                var connectorName = "File_AmazonS3Connector";
                var connectorId = QwcIntegratedHelpers.GetConnectorId(connectorName);

                // A Amazon S3 bucket is "flat" and therefore has no folders, 
                // only objects (i.e. files) so we have to do this manually.
                const string tableName = "List";

                var conversionParameters = WebPackageConnectorHelper.GetAllParameters(connectionProperties);

                if (!string.IsNullOrEmpty(location))
                {
                    // Backslashes are deleted rather than converted, so "\\reports/" becomes
                    // "reports/".
                    location = location.Replace("\\", "");
                    if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
                    {
                        _logger.Trace(this, "GetDirectoryInfo: Cleaned up location: " + location);
                    }
                }
                // Deleting backslashes can leave an empty location. In that case no dir parameter
                // is sent and result.Location stays unset, so the listing covers the whole bucket.
                if (!string.IsNullOrWhiteSpace(location))
                {
                    conversionParameters["dir"] = location;
                    result.Location = location;
                }

                // The callback runs once for each table the connector writes, and the rows of
                // every table are added to the same result.
                WspConnectorApiClient.Call(_sourceFilter, engineCallContext, connectorId, connectorName, tableName, conversionParameters,
                    _logger, _qwc, dt =>
                    {
                        foreach (DataRow row in dt.Rows)
                        {
                            var name = string.Empty;
                            try
                            {
                                name = row["Key"].ToString();

                                var fileFolderName = name;
                                if (!string.IsNullOrEmpty(location))
                                {
                                    // Makes the key relative to the listed folder. For example,
                                    // location "reports/" and key "reports/jan.csv" give the file
                                    // "jan.csv", and key "reports/q1/" gives the folder "q1/".
                                    fileFolderName = fileFolderName.Replace(location, "");
                                }

                                // A trailing slash is what marks a key as a folder. The same
                                // relative string is used as both the id and the name of the
                                // folder item.
                                if (fileFolderName.EndsWith("/"))
                                {
                                    result.Folders.Add(new FolderItemInfo(fileFolderName, fileFolderName));
                                    if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
                                    {
                                        _logger.Trace(this, "GetDirectoryInfo: Processed folder: " + fileFolderName);
                                    }
                                }
                                else
                                {
                                    result.Files.Add(new NamedItem(fileFolderName));
                                    if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
                                    {
                                        _logger.Trace(this, "GetDirectoryInfo: Processed file: " + fileFolderName);
                                    }
                                }
                            }
                            catch (Exception exc)
                            {
                                // The failing key is logged and the exception rethrown. One bad
                                // row therefore ends the whole listing and reaches the outer
                                // catch.
                                _logger.Warn(this, exc, string.Format("Unexpected Exception while processing {0}: {1}", name, exc));
                                throw;
                            }
                        }
                    });
            }
            catch (Exception e)
            {
                GeneralHelpers.ThrowDefaultException(e, location);
            }
            return result;
        }

        /// <summary>
        /// Describes a file by listing objects whose key starts with the cleaned path, then
        /// returning the id, name and size read from the result rows.
        /// </summary>
        public override FileInformation GetFileInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath)
        {
            if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
            {
                _logger.Trace(this, "GetFileInfo: " + filePath);
            }

            var id = string.Empty;
            var name = string.Empty;
            long size = 0;

            try
            {
                var connectorName = "File_AmazonS3Connector";
                var connectorId = QwcIntegratedHelpers.GetConnectorId(connectorName);

                const string tableName = "ListObjects";

                // Source Parameters
                var conversionParameters = WebPackageConnectorHelper.GetAllParameters(connectionProperties);
                // Leading slashes are trimmed and backslashes removed, so "/data\\x.csv" becomes
                // "data/x.csv".
                filePath = filePath.TrimStart('/'); // Trim leading slashes
                filePath = filePath.Replace("\\", "");

                if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
                {
                    _logger.Trace(this, "GetFileInfo: Cleaned up filePath: " + filePath);
                }
                conversionParameters["prefix"] = filePath;

                WspConnectorApiClient.Call(_sourceFilter, engineCallContext, connectorId, connectorName, tableName, conversionParameters,
                    _logger, _qwc, dt =>
                    {
                        // Each row overwrites the previous values, so the last matching row wins.
                        // If there are no rows, the result has an empty id and name and a size of
                        // 0.
                        foreach (DataRow row in dt.Rows)
                        {
                            id = row.ItemArray[0].ToString(); // Full name
                            name = row.ItemArray[0].ToString(); // Full name
                            // Convert.ToInt64 throws if the fourth column is not numeric text, and
                            // that exception reaches the outer catch with the path.
                            size = Convert.ToInt64(row.ItemArray[3].ToString()); // Size
                        }
                    });

            }
            catch (Exception e)
            {
                GeneralHelpers.ThrowDefaultException(e, filePath);
            }

            return new FileInformation(id, name, size);
        }

        /// <summary>
        /// Fetches the object's content with GetRawObject and lets CallStreamed write it into
        /// destinationStream.
        /// </summary>
        public override void DownloadFileEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath, Stream destinationStream)
        {
            if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
            {
                _logger.Trace(this, "DownloadFile: " + filePath);
            }

            var connectorName = "File_AmazonS3Connector";
            var connectorId = QwcIntegratedHelpers.GetConnectorId(connectorName);

            const string tableName = "GetRawObject";

            // Source Parameters
            var conversionParameters = WebPackageConnectorHelper.GetAllParameters(connectionProperties);

            try
            {
                filePath = filePath.TrimStart('/'); // Trim leading slashes
                filePath = filePath.Replace("\\", "");

                if (_logger.Level <= APIConnectorInterfaces.eLogLevel.TRACE)
                {
                    // The trace text says GetFileInfo even though it is logged while downloading.
                    _logger.Trace(this, "GetFileInfo: Cleaned up filePath: " + filePath);
                }
                conversionParameters["objectKey"] = filePath;

                WspConnectorApiClient.CallStreamed(_sourceFilter, engineCallContext, connectorId, connectorName, tableName, conversionParameters, destinationStream, _logger, _qwc);
            }
            catch (Exception e)
            {
                GeneralHelpers.ThrowDefaultException(e, filePath);
            }
        }
    }
}
