/*
 * Serves directory listings, file metadata and downloads for Google Drive, addressing items by
 * folder id and file name instead of by path. Listings call WspListFoldersAndFiles for a folder id
 * and build file entries as "folderId/fileName". GetFileInfoEx and DownloadFileEx take such
 * strings, check their shape with GoogleDriveHelpers, split them, and call WspFileMetadata or
 * WspDownload. All calls go through WspConnectorApiClient with the logger, connector factory and
 * source filter given at construction. Their failures are translated by
 * ThrowGoogleDriveSpecificException.
 */
using System;
using System.Data;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Exceptions;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using LogLevel = APIConnectorInterfaces.eLogLevel;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{

    public class GoogleDriveStorageProvider : StorageProviderBase
    {
        private readonly IQwcLogger ConnectorLogger;
        private readonly IQwcConnectorFactory Qwc;
        /// <summary>
        /// Holds the ISourceFilter passed to every connector call, despite its name.
        /// </summary>
        private readonly ISourceFilter SourceMetadataService;

        public GoogleDriveStorageProvider(IQwcLogger logger, IQwcConnectorFactory qwc, ISourceFilter sourceFilter)
        {
            ConnectorLogger = logger;
            Qwc = qwc;
            SourceMetadataService = sourceFilter;
        }

        /// <summary>
        /// Returns the folders and downloadable files in one folder; folderId may be null when the
        /// caller had no id. Native Google document types other than folders are skipped because
        /// they can't be downloaded as they are.
        /// </summary>
        private List<GDriveItem> GetGDriveItems(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string folderId)
        {
            var listItems = new List<GDriveItem>();

            var connectorName = "File_GoogleDriveConnector";
            var connectorId = connectorName.GetConnectorId();

            // call wsp
            var qsParameters = connectionProperties.GetAllParameters();
            qsParameters["folderId"] = folderId;

            try
            {
                WspConnectorApiClient.Call(SourceMetadataService, engineCallContext, connectorId, connectorName, "WspListFoldersAndFiles", qsParameters, ConnectorLogger, Qwc,
                    (dt) =>
                    {
                        foreach (DataRow dataRow in dt.Rows)
                        {
                            var mimeType = dataRow["mimeType"].ToString();

                            // folders
                            var isFolder = (mimeType == "application/vnd.google-apps.folder");

                            // if isFile and is a google mime type then ignore it (we will not be able to download it as csv)
                            if (isFolder || !mimeType.StartsWith("application/vnd.google-apps."))
                            {
                                var id = dataRow["id"].ToString();
                                var name = dataRow["title"].ToString();

                                // fileSize is only converted when it arrives as a string; any
                                // other value, such as a DB null for folders, gives size 0.
                                GDriveItem item = new GDriveItem
                                {
                                    Id = id,
                                    Name = name,
                                    LastUpdated = WspHelpers.ParseDateTimeIgnoreNonStrings(dataRow["modifiedDate"], "yyyy-MM-ddTHH:mm:ss.FFFZ", ConnectorLogger), // "2018-09-05T19:17:55.053Z"
                                    Size = (dataRow["fileSize"] is string) ? Convert.ToInt64(dataRow["fileSize"].ToString()) : 0,
                                    IsFolder = isFolder
                                };

                                listItems.Add(item);
                            }
                        }
                    });
            }
            catch (Exception ex)
            {
                // This rethrows in every case, so the counts and log below run only after a
                // successful call.
                ex.ThrowGoogleDriveSpecificException(folderId, ConnectorLogger);
            }

            var countFolders = listItems.Count(li => li.IsFolder);
            var countFiles = listItems.Count(li => !li.IsFolder);

            ConnectorLogger.Trace(this, $"GetGDriveItems found {listItems.Count} items ({countFolders} folders, {countFiles} files)");

            return listItems;
        }
        
        /// <summary>
        /// Listings always report UsesId, so the client navigates by the folder ids returned here.
        /// A location without an id is rejected; an id without a location lists that folder but
        /// leaves Location and Id unset.
        /// </summary>
        public override DirectoryInformation GetDirectoryInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string location, string id)
        {
            // google drive (and 'sharedWithMe')  uses IDs rather than file paths

            var directoryInfo = new DirectoryInformation();
            directoryInfo.UsesId = true;

            // if location but no id - classic basic auth would not have a problem, but google drive uses ids, there should always be an id for a location
            if (!string.IsNullOrWhiteSpace(location) && string.IsNullOrWhiteSpace(id))
            {
                var errorMsgNoId = $"No id for path '{location}'";
                ConnectorLogger.Warn(this, errorMsgNoId);
                throw new InvalidOperationException(errorMsgNoId);
            }

            // if location is populated we need id 
            if (!string.IsNullOrWhiteSpace(location) && !string.IsNullOrWhiteSpace(id))
            {
                directoryInfo.Location = location;
                directoryInfo.Id = id;
            }

            // The id is sent as folderId even when both arguments are empty.
            var items = GetGDriveItems(engineCallContext, connectionProperties, id);

            // File entries carry "folderId/fileName" as their path, e.g. "1A2B3C/foo.txt", which
            // is the form GetFileInfoEx and DownloadFileEx accept.
            foreach (var file in items.Where(f => !f.IsFolder))
            {
                // pass fileId to ReloadScript in filePath because we want to download the file using id rather than path
                directoryInfo.Files.Add(new NamedItem(id + "/" + file.Name, file.Name));
            }

            foreach (var folder in items.Where(f => f.IsFolder))
            {
                // The display path is built with a backslash, e.g. location "Reports" and folder
                // "Q1" give "Reports\Q1". The folder id travels alongside it for the next listing.
                var folderLocationPath = $"{location}\\{folder.Name}";
                directoryInfo.Folders.Add(new FolderItemInfo(folder.Id, folder.Name, folderLocationPath));
            }

            return directoryInfo;
        }

        /// <summary>
        /// The leading slash is trimmed before the shape check, so "/1A2B3C/foo.txt" is accepted as
        /// "1A2B3C/foo.txt".
        /// </summary>
        public override FileInformation GetFileInfoEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath)
        {
            // 'filePath' can only be {folderId}/{fileName} (not really a "file path")

            filePath = filePath.TrimStart('/'); // the OLD document metadata provider passed path with a leading slash

            // error
            if (!GoogleDriveHelpers.IsFile(filePath))
            {
                var errorMsg = "GetFileInfoEx expecting a path of format root/{fileName} or {folderId}/{fileName}";
                ConnectorLogger.Warn(this, errorMsg);
                throw new InvalidOperationException(errorMsg);
            }

            // call wsp
            var connectorName = "File_GoogleDriveConnector";
            var connectorId = connectorName.GetConnectorId();
            var qsParameters = connectionProperties.GetAllParameters();
            // IsFile has already passed, so this split always yields two non-empty parts.
            var parsedParts = GoogleDriveHelpers.GetFolderIdAndFileName(filePath);
            var folderId = parsedParts.folderId;
            var fileName = parsedParts.fileName;

            qsParameters["folderId"] = folderId;
            qsParameters["fileName"] = fileName;

            DataRow row = null;

            try
            {
                WspConnectorApiClient.Call(SourceMetadataService, engineCallContext, connectorId, connectorName, "WspFileMetadata", qsParameters, ConnectorLogger, Qwc,
                    (dt) =>
                    {
                        // Only the first row is kept. An empty table throws here, and that error
                        // goes through the same Google Drive exception translation.
                        row = dt.Rows[0];
                    });
            }
            catch (Exception ex)
            {
                ex.ThrowGoogleDriveSpecificException(filePath, ConnectorLogger);
            }

            // Size is 0 unless fileSize is a string, matching the rule used in listings.
            var size = (row["fileSize"] is string) ? Convert.ToInt64(row["fileSize"].ToString()) : 0;
            var idFor = (string)row["id"];
            var title = row["title"].ToString();

            return new FileInformation(idFor, title, size);
        }

        /// <summary>
        /// Uses the same path rules as GetFileInfoEx; the bytes are streamed into the caller's
        /// stream.
        /// </summary>
        public override void DownloadFileEx(EngineCallContext engineCallContext, IConnectionProperties connectionProperties, string filePath, Stream destinationStream)
        {
            // 'filePath' can only be {folderId}/{fileName} (not really a "file path")
            if (ConnectorLogger.Level <= LogLevel.DEBUG)
                ConnectorLogger.Trace(this, $"DownloadFileEx: {filePath}");

            filePath = filePath.TrimStart('/'); // the OLD document metadata provider passed path with a leading slash

            // error
            if (!GoogleDriveHelpers.IsFile(filePath))
            {
                var errorMsg = "DownloadFileEx expecting a path of format root/{fileName} or {folderId}/{fileName}";
                ConnectorLogger.Warn(this, errorMsg);
                throw new InvalidOperationException(errorMsg);
            }

            // call wsp
            var connectorName = "File_GoogleDriveConnector";
            var connectorId = connectorName.GetConnectorId();
            var functionName = "WspDownload";
            var qsParameters = connectionProperties.GetAllParameters();

            try
            {
                // The split happens inside the try, so an error from it also passes through the
                // Google Drive exception translation.
                var parsedParts = GoogleDriveHelpers.GetFolderIdAndFileName(filePath);
                var folderId = parsedParts.folderId;
                var fileName = parsedParts.fileName;
                
                qsParameters["folderId"] = folderId;
                qsParameters["fileName"] = fileName;

                WspConnectorApiClient.CallStreamed(SourceMetadataService, engineCallContext, connectorId, connectorName, functionName, qsParameters, destinationStream, ConnectorLogger, Qwc);
            }
            catch (Exception ex)
            {
                ex.ThrowGoogleDriveSpecificException(filePath, ConnectorLogger);
            }
        }
    }
}
