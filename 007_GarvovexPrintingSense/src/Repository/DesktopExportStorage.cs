/*
 * Keeps export results as files in one local directory and serves them back, and fetches images,
 * shapes and resources over HTTP into memory. Store records metadata in an in-memory map keyed by
 * request identifier, writes a file named after that identifier and returns an HTTP link carrying
 * it. GetStream needs both the map entry and the file. Expired files are swept only when the
 * storage is created over an existing directory.
 */
using System.Collections.Concurrent;
using System.Net;
using SelneTro.Common.Communication.REST.Server;

namespace Garvovex.Printing.Sense.Repository
{
    using System;
    using System.IO;

    public class DesktopExportStorage : IExportStorage
    {
        /// <summary>
        /// Entries are added by Store and removed only when Store fails; Delete leaves them in
        /// place, and a new instance starts empty, so it cannot serve files written before it.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ExportResultMetadata> _results = new ConcurrentDictionary<Guid, ExportResultMetadata>();
        private readonly int _exportRequestExpirationSec;
        private readonly string _host;
        private readonly int _port;
        private readonly string _storagePath;

        public DesktopExportStorage(string storagePath, string host, int port, int exportRequestExpirationSec)
        {
            this._storagePath = storagePath;
            this._host = host;
            this._port = port;
            this._exportRequestExpirationSec = exportRequestExpirationSec;

            if (!Directory.Exists(this._storagePath))
            {
                Directory.CreateDirectory(this._storagePath);
            }
            else
            {
                this.CleanupObsoleteResults();
            }
        }

        public Stream GetStream(Guid requestId, int timeoutMsec, out ExportResultMetadata exportResultMetadata)
        {
            // Example: after Delete the entry remains but the file is gone, so this falls through
            // to FileNotFoundException, just as an unknown identifier does.
            if (this._results.TryGetValue(requestId, out exportResultMetadata))
            {
                var pathId = this.GetPath(requestId);
                if (File.Exists(pathId))
                {
                    return File.OpenRead(pathId);
                }
            }

            throw new FileNotFoundException();
        }

        public string Store(ExportResultMetadata exportResultMetadata, ICallContext callContext, Stream stream)
        {
            // Registered before writing. A repeated RequestId replaces the earlier metadata, and
            // FileMode.Create below truncates the earlier file.
            this._results.AddOrUpdate(exportResultMetadata.RequestId, exportResultMetadata, (k, i) => exportResultMetadata);

            var exportPath = this.GetPath(exportResultMetadata.RequestId);
            try
            {
                // FileShare.Read and FileShare.Delete let other handles read or delete the file
                // while it is being written.
                using (var fileStream = File.Open(exportPath, FileMode.Create, FileAccess.ReadWrite,
                    FileShare.Read | FileShare.Delete))
                {
                    // Rewinding copies the whole source whatever position the caller left it at,
                    // which requires a seekable stream.
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.CopyTo(fileStream);
                }
                exportResultMetadata.Size = new FileInfo(exportPath).Length;
            }
            catch (Exception)
            {
                // Any failure removes the entry and attempts to delete the partial file before
                // rethrowing the original exception.
                ExportResultMetadata removedMetadata;
                this._results.TryRemove(exportResultMetadata.RequestId, out removedMetadata);
                this.Delete(exportResultMetadata.RequestId);
                throw;
            }

            // The N format writes the identifier as 32 hexadecimal digits without hyphens,
            // matching the file name GetPath chooses.
            return $"http://{this._host}:{this._port}/printing/export/request/{exportResultMetadata.RequestId:N}";
        }

        /// <summary>
        /// A missing file is a no-op and any deletion error is swallowed; the metadata entry stays
        /// in the map.
        /// </summary>
        public void Delete(Guid requestId)
        {
            var pathId = this.GetPath(requestId);

            try
            {
                if (File.Exists(pathId))
                {
                    File.Delete(pathId);
                }
            }
            catch (Exception)
            {
            }
        }

        public Stream GetImage(Guid requestId, ICallContext callContext, string url, string qUrl, int timeoutMsec, out ExportResultMetadata resultMetadata)
        {
            return this.GetWebResource(requestId, url, out resultMetadata);
        }

        public Stream GetShape(Guid requestId, ICallContext callContext, string url, string dataPath, int timeoutMsec, out ExportResultMetadata resultMetadata)
        {
            return this.GetWebResource(requestId, url, out resultMetadata);
        }

        public Stream GetResource(ICallContext callContext, string resourceUrl, int timeoutMsec)
        {
            return this.WGet(resourceUrl);
        }

        public Stream GetBrokerResource(string resourceUrl, int timeoutMsec)
        {
            throw new NotSupportedException();
        }

        private Stream GetWebResource(Guid requestId, string url, out ExportResultMetadata resultMetadata)
        {
            // An empty or null url throws FileNotFoundException; otherwise the whole resource is
            // downloaded, and its length becomes the metadata size.
            if (!string.IsNullOrEmpty(url))
            {
                var stream = this.WGet(url);
                resultMetadata = new ExportResultMetadata {RequestId = requestId, Size = stream.Length};
                return stream;
            }

            throw new FileNotFoundException();
        }

        public Stream WGet(string url)
        {
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            // GetResponse throws WebException for error statuses. The body is copied into memory
            // and rewound, so the caller can read it after the network stream is disposed.
            using (var stream = ((HttpWebResponse) ((HttpWebRequest) WebRequest.Create(url)).GetResponse()).GetResponseStream())
            {
                if (stream == null)
                {
                    return null;
                }

                var memoryStream = new MemoryStream();
                stream.CopyTo(memoryStream);
                memoryStream.Seek(0, SeekOrigin.Begin);

                return memoryStream;
            }
        }

        private Stream GetFile(Guid requestId, string srcPath, out ExportResultMetadata resultMetadata)
        {
            if (File.Exists(srcPath))
            {
                var fileInfo = new FileInfo(srcPath);

                resultMetadata = new ExportResultMetadata
                {
                    FileName = fileInfo.FullName,
                    MediaType = fileInfo.Extension,
                    RequestId = requestId,
                    Size = fileInfo.Length
                };

                return fileInfo.OpenRead();
            }

            throw new FileNotFoundException();
        }

        private string GetPath(Guid requestId)
        {
            return Path.Combine(this._storagePath, requestId.ToString("N"));
        }

        private void CleanupObsoleteResults()
        {
            var files = Directory.EnumerateFiles(this._storagePath, "*",
                SearchOption.TopDirectoryOnly);
            // Example: with an expiration of 3600 seconds, any top-level file created more than an
            // hour before construction is deleted.
            var expCreationDate = DateTime.UtcNow.AddSeconds(-this._exportRequestExpirationSec);
            foreach (var file in files)
            {
                try
                {
                    // Errors are caught per file, so one locked or vanished file does not stop the
                    // rest of the sweep.
                    if (File.GetCreationTimeUtc(file) < expCreationDate)
                    {
                        File.Delete(file);
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        public string Ping()
        {
            return "pong from desktop";
        }
    }
}
