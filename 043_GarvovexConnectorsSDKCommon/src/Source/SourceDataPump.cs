using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Connectors.SDK.Common.DataContracts;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SDK.Common.Source
{
    /// <summary>
    /// Starts a reader on its own thread and returns the table it reads once its fields are known:
    /// from the reader's metadata event when it has one, else from the query descriptor.
    /// </summary>
    public static class SourceDataPump
    {
        public static TableInfo Start(IConnectorSourceDataReader reader, SourceQueryDescriptor descriptor, EngineCallContext engineCallContext, out BlockingCollection<object[]> rows, out Task readTask)
        {
            // Bounded at 1000 rows: once the consumer falls that far behind, the reader's adds
            // block until rows are taken.
            var collection = new BlockingCollection<object[]>(1000);
            rows = collection;
            var embedded = reader as IEmbeddedMetadata;
            MetadataReadCompleteEventArgs metadata = null;
            var metadataRead = new ManualResetEventSlim(false);
            if (embedded != null)
            {
                // Subscribed before the read task starts, so an event raised at once by the reader
                // is not missed.
                embedded.OnMetadataReadComplete += (sender, args) =>
                {
                    metadata = args;
                    metadataRead.Set();
                };
            }

            readTask = Task.Factory.StartNew(() => reader.Read(collection, engineCallContext, new GetDataOptions()), TaskCreationOptions.LongRunning);
            if (embedded == null)
            {
                // Without embedded metadata the fields come from the descriptor, and the call
                // returns while the read is still running.
                return new TableInfo(descriptor.TableName, null, descriptor.Fields, descriptor.TableQualifiers);
            }

            var task = readTask;
            // Wakes on whichever comes first: the fields event or the reader ending. A reader that
            // ends without raising the event cannot hang the caller.
            WaitHandle.WaitAny(new[] { metadataRead.WaitHandle, ((IAsyncResult)task).AsyncWaitHandle });
            if (metadata == null)
            {
                // Checks again once the reader is done. Wait rethrows if the read task faulted.
                task.Wait();
                if (metadata == null) throw reader.ReadException ?? new SourceDataReadException("The reader ended without reporting its fields.", null);
            }
            if (metadata.Exception != null)
            {
                throw new SourceDataReadException(metadata.Exception.GetBaseException().Message, metadata.Exception);
            }
            return metadata.TableInfo;
        }
    }
}
