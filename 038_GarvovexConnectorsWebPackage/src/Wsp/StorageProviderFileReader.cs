using System;
using System.Collections.Concurrent;
using System.IO;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.Wsp
{
    /// <summary>
    /// Reads a file load statement: the storage provider downloads the file, and its bytes are the one
    /// row, which the server sends on to the engine as they are.
    /// </summary>
    public class StorageProviderFileReader : IConnectorSourceDataReader
    {
        private readonly IFileStorageProvider _fileStorageProvider;
        private readonly SourceQueryDescriptor _sourceQueryDescriptor;

        public StorageProviderFileReader(IFileStorageProvider fileStorageProvider, ISourceConnection sourceConnection, SourceQueryDescriptor sourceQueryDescriptor)
        {
            _fileStorageProvider = fileStorageProvider;
            _sourceQueryDescriptor = sourceQueryDescriptor;
            SourceConnection = sourceConnection;
        }

        public ISourceConnection SourceConnection { get; }

        public Exception ReadException { get; private set; }

        public void Read(BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext, GetDataOptions getDataOptions)
        {
            try
            {
                // The whole file is held in memory before any row is added.
                var file = new MemoryStream();
                // The download runs as the user of the engine call.
                _fileStorageProvider.DownloadFile(new CommandContext(engineCallContext.UserId, engineCallContext), SourceConnection, _sourceQueryDescriptor.FilePath, file);
                // One row with one column: the file's bytes. ToArray copies the whole stream
                // regardless of its position.
                sourceDataRows.Add(new object[] { file.ToArray() });
            }
            catch (Exception ex)
            {
                // A failure is kept here rather than thrown, so the caller must check
                // ReadException once adding completes.
                ReadException = ex;
            }
            finally
            {
                // Adding is always completed, even after a failure, so a consumer blocked on the
                // collection is released.
                sourceDataRows.CompleteAdding();
            }
        }

        /// <summary>
        /// Does nothing: a download already started runs to its end.
        /// </summary>
        public void CancelAsync()
        {
        }

        public PreviewDataResult PreviewData(int rowCount, EngineCallContext engineCallContext)
        {
            throw new NotSupportedException("A file of a storage provider has no preview.");
        }
    }
}
