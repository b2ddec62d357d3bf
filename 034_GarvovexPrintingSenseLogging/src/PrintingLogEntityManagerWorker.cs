/*
 * Sends the names of rolled log files to a local REST service for archiving. CopyToArchive strips
 * the Printing log folder prefix from each full path and passes the relative names on for posting,
 * without waiting for the result. ArchiveFilesAsync turns the client's callback-style PostAsync
 * into a Task through a TaskCompletionSource. Catch handles failures with a message that lists the
 * file names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SelneTro.Common.Communication.REST.Client;
using SelneTro.Common.Logging;
using SelneTro.Communication.Communication;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.ExtendedFramework.Tasks;
using SelneTro.IO;

namespace Garvovex.Printing.Sense.Logging
{
    internal class PrintingLogEntityManagerWorker : ILogEntityManagerWorker
    {
        private readonly IBaseRESTClient _restClient;

        private readonly string _logFileRoot;

        private const string PRINTING_FOLDER_NAME = "Printing";

        public PrintingLogEntityManagerWorker(
            ISystemFolderInformation systemFolderInformation,
            IBaseRESTClientFactory restClientFactoty)
        {
            var baseUri = new Uri("https://localhost:" + 4242 + "/" + "qrs");
            _restClient = restClientFactoty.Create(baseUri, SelneTroService.Printing);
            _logFileRoot = systemFolderInformation.GetLogFolder();
        }

        public void CopyToArchive(params string[] newLogFiles)
        {
            var filenames = GetFilenames(newLogFiles);
            ArchiveSchedulerLogFilesAsync(filenames);
        }

        private string[] GetFilenames(IEnumerable<string> newLogFiles)
        {
            // Only the prefix length is used, so each path must start with the root joined to
            // Printing. For root C:\Logs the prefix C:\Logs\Printing has length 16, and
            // C:\Logs\Printing\a.txt becomes \a.txt, keeping its leading separator. A shorter path
            // makes Substring throw ArgumentOutOfRangeException.
            var logPathLength = Path.Combine(_logFileRoot, PRINTING_FOLDER_NAME).Length;
            return newLogFiles.Select(s => s.Substring(logPathLength)).ToArray();
        }

        public void ArchiveSchedulerLogFilesAsync(params string[] filenames)
        {
            var uri = "log/rolled/" + SelneTroService.Printing;

            ArchiveFilesAsync(uri, filenames).Catch<Exception>(ex => string.Format(CultureInfo.InvariantCulture,
                "Failed to archive log files ({0})", filenames.AsCommaSeparatedString()));
        }

        private Task<string> ArchiveFilesAsync(string uri, params string[] fileNames)
        {
            var tcs = new TaskCompletionSource<string>();

            // The Try methods ignore a second completion instead of throwing.
            _restClient.PostAsync(uri, fileNames, s => tcs.TrySetResult(s),
                    e => tcs.TrySetException(e));

            return tcs.Task;
        }
    }
}
