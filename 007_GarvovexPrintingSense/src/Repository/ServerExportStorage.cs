/*
 * Export storage for server mode: results and media go through the local repository client instead
 * of a disk directory. Store writes into a temporary content folder created for the caller's user
 * and returns a relative link. GetImage, GetShape and GetResource pull bytes from the repository,
 * and GetBrokerResource pulls them from the broker. All of these go through DownloadData, which
 * turns the client's callback-style downloads into a blocking call with a timeout.
 */
using Garvovex.Printing.Sense.Domain.Model;

namespace Garvovex.Printing.Sense.Repository
{
    using System;
    using System.IO;
    using SelneTro.Common.Communication.REST.Server;

    public class ServerExportStorage : IExportStorage
    {
        private readonly ILocalRepositoryClient _localRepositoryClient;

        public ServerExportStorage(ILocalRepositoryClient localRepositoryClient)
        {
            this._localRepositoryClient = localRepositoryClient;
        }

        public Stream GetStream(Guid requestId, int timeoutMsec, out ExportResultMetadata resultMetadata)
        {
            throw new NotSupportedException("Method unsupported in server mode");
        }

        public string Store(ExportResultMetadata resultMetadata, ICallContext callContext, Stream stream)
        {
            // The user is built from the call context's directory and identifier, so the folder is
            // created on behalf of the caller.
            var user = new User
            {
                UserDirectory = callContext.UserDirectory,
                UserId = callContext.UserId
            };

            var fileName = resultMetadata.FileName;
            var tempContent = this._localRepositoryClient.CreateTempContentFolder(fileName, user, callContext);

            // FileMode.CreateNew throws IOException if a file already exists at the data location,
            // instead of overwriting it.
            using (var fileStream = new FileStream(tempContent.DataLocation, FileMode.CreateNew))
            {
                stream.Seek(0, SeekOrigin.Begin);
                stream.CopyTo(fileStream);
            }

            // Example: an external path /temp/abc comes back as ../temp/abc, a relative link.
            return ".." + tempContent.ExternalPath;
        }

        public void Delete(Guid requestId)
        {
        }

        public Stream GetImage(Guid requestId, ICallContext callContext, string url, string qUrl, int timeoutMsec,
            out ExportResultMetadata resultMetadata)
        {
            // Images are fetched from qUrl, and shapes below from dataPath, both from the
            // repository.
            return this.DownloadStream(requestId, callContext,  qUrl, timeoutMsec, out resultMetadata);
        }

        public Stream GetShape(Guid requestId, ICallContext callContext, string url, string dataPath, int timeoutMsec,
            out ExportResultMetadata resultMetadata)
        {
            return this.DownloadStream(requestId, callContext, dataPath, timeoutMsec, out resultMetadata);
        }

        public Stream GetResource(ICallContext callContext, string resourceUrl, int timeoutMsec)
        {
            Action<string, Action<byte[]>, Action<Exception>> action = (r, successCallback, exceptionCallback) =>
            {
                this._localRepositoryClient.DownloadDataAsyncFromRepository(callContext, r, successCallback,
                    exceptionCallback);
            };

            return new MemoryStream(this.DownloadData(action, resourceUrl, timeoutMsec));
        }

        public Stream GetBrokerResource(string resourceUrl, int timeoutMsec)
        {
            // The broker download method already matches the action's signature, so it is passed
            // directly, with no call context.
            return new MemoryStream(this.DownloadData(this._localRepositoryClient.DownloadDataAsyncFromBroker,
                resourceUrl, timeoutMsec));
        }

        private byte[] DownloadData(Action<string, Action<byte[]>, Action<Exception>> action, string resourceUrl,
            int timeoutMsec)
        {
            var buffer = new byte[0];

            // The completion source turns the two callbacks into one task; the TrySet calls ignore
            // any callback after the first.
            var tcs = new System.Threading.Tasks.TaskCompletionSource<byte[]>();

            action(resourceUrl,
                response =>
                {
                    tcs.TrySetResult(response);
                }, ex =>
                {
                    tcs.TrySetException(ex);
                });

            try
            {
                // Example: with timeoutMsec 5000 and no callback within five seconds, this throws
                // a TimeoutException naming the url; a value of -1 waits indefinitely.
                if (!tcs.Task.Wait(timeoutMsec))
                {
                    throw new TimeoutException(
                        $"download timeout, the resource at url {resourceUrl} could not be downloaded within {timeoutMsec} msecs");
                }

                buffer = tcs.Task.Result;
            }
            catch (AggregateException e)
            {
                // A faulted task makes Wait throw AggregateException; the inner exception, the one
                // the client reported, is rethrown instead.
                throw e.InnerException;
            }
            return buffer;
        }

        private Stream DownloadStream(Guid requestId, ICallContext callContext, string mediaPath, int timeoutMsec, out ExportResultMetadata resultMetadata)
        {
            // An empty or null path throws FileNotFoundException; otherwise the downloaded bytes
            // become both the returned stream and its metadata size.
            if (!string.IsNullOrEmpty(mediaPath))
            {
                Action<string, Action<byte[]>, Action<Exception>> action = (r, successCallback, exceptionCallback) =>
                {
                    this._localRepositoryClient.DownloadDataAsyncFromRepository(callContext, r, successCallback,
                        exceptionCallback);
                };
                var buffer = this.DownloadData(action,  mediaPath, timeoutMsec);

                resultMetadata = new ExportResultMetadata {RequestId = requestId, Size = buffer.Length};
                var memoryStream = new MemoryStream(buffer);
                memoryStream.Seek(0, SeekOrigin.Begin);

                return memoryStream;
            }

            throw new FileNotFoundException();
        }

        public string Ping()
        {
            return "pong from server";
        }
    }
}
