/*
 * Streams CSV rows for one query into a BlockingCollection for a consumer. Read requests the data
 * with the connection's jwt property, maps each descriptor field to its position, and adds parsed
 * rows until the input ends or CancelAsync sets the flag. Read stores its errors for ReadException
 * instead of throwing them, and it always completes the collection and closes the stream.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using log4net;
using Garvovex.Connectors.Common;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Source;
using Garvovex.Connectors.Parse;
using Garvovex.Connectors.Parse.Data;
using Property = Garvovex.Connectors.Common.DataContracts.Property;

namespace Garvovex.Connectors.DataMarket
{
    public class DataMarketConnectorDataReader : IConnectorSourceDataReader
    {
        private readonly SourceQueryDescriptor sourceQueryDescriptor;
        private readonly Helpers helpers;
        private static readonly ILog log = Common.LoggingService.GetLog();

        public DataMarketConnectorDataReader(
            ISourceConnection connection,
            SourceQueryDescriptor sourceQueryDescriptor,
            Helpers helpers)
        {
            this.sourceQueryDescriptor = sourceQueryDescriptor;
            SourceConnection = connection;
            this.helpers = helpers;
        }

        public ISourceConnection SourceConnection { get; private set; }

        public void Read(
            BlockingCollection<object[]> sourceDataRows
        )
        {
            log.Debug(string.Format("DMCDR.Read {0}", sourceQueryDescriptor.SourceQueryText));
            Stream stream = null;
            try
            {
                // A missing jwt property passes a null token on instead of failing here.
                Property p = SourceConnection.ConnectionProperties.GetConnectionProperty("jwt");
                string jwt = p == null ? null : p.Value;
                stream = helpers.CreateResponse(sourceQueryDescriptor.SourceQueryText, "", jwt);
                CsvStreamParser parser = new CsvStreamParser(true, ",", "\"");

                // Positions follow descriptor order, so fields A, B, C map to 0, 1, 2. A duplicate
                // name makes Add throw before any row is read, and that error goes to
                // ReadException.
                Dictionary<string, int> fieldNameToOrigDataIndex = new Dictionary<string, int>();
                int fieldNumber = 0;
                HierarchicalTableMetadata table = new HierarchicalTableMetadata(sourceQueryDescriptor.TableName);
                foreach (FieldInfo f in sourceQueryDescriptor.Fields)
                {
                    log.Debug(string.Format("  Add Field {0}: {1}", fieldNumber, f.Name));
                    fieldNameToOrigDataIndex.Add(f.Name, fieldNumber);
                    fieldNumber++;
                    table.Fields.Add(new HierarchicalFieldMetadata(f.Name));
                }

                int rows = 0;
                foreach (string[] dataRow in parser.GetDataRows(new StreamReader(stream), table, fieldNameToOrigDataIndex))
                {
                    // The flag is checked once per parsed row, and the row in hand when the flag
                    // is seen is not added.
                    if (_canceled)
                        break;
                    ++rows;
                    sourceDataRows.Add(dataRow);
                }
                log.Info(string.Format("Added {0} Rows", rows));
                // Only a load that was not cancelled must end with the parser's end marker; a
                // stream cut short becomes an EndOfStreamException that the catch below stores.
                if (!_canceled && !parser.EndMarkerSeen)
                {
                    throw new EndOfStreamException("Incomplete dataload: No end marker seen in CSV data.");
                }
            }
            catch (Exception ex)
            {
                log.Fatal("Error processing data", ex);
                _readException = ex;
            }
            finally
            {
                // This runs on every path, so a consumer waiting on the collection is released
                // even after an error or a cancellation.
                sourceDataRows.CompleteAdding();
                if (stream != null)
                    stream.Close();
            }
        }

        public System.Collections.Generic.IEnumerable<PreviewDataRow> PreviewData(int rowCount)
        {
            List<PreviewDataRow> previewDataRows = new List<PreviewDataRow>();

            // This method only connects and closes: a Connect failure is logged through QvxLog and
            // not thrown, and the returned list is always empty.
            try
            {
                SourceConnection.Connect();
            }
            catch (Exception ex)
            {
                GarvovexView.Qvx.QvxLibrary.QvxLog.Log(
                    GarvovexView.Qvx.QvxLibrary.QvxLogFacility.Application,
                    GarvovexView.Qvx.QvxLibrary.QvxLogSeverity.Error,
                    "Error previewing data:");
                GarvovexView.Qvx.QvxLibrary.QvxLog.Log(
                    GarvovexView.Qvx.QvxLibrary.QvxLogFacility.Application,
                    GarvovexView.Qvx.QvxLibrary.QvxLogSeverity.Error,
                    ex.Message);
            }
            finally
            {
                SourceConnection.Close();
            }
            return previewDataRows;
        }

        private System.Exception _readException;

        public System.Exception ReadException
        {
            get
            {
                // The value is null after a successful or cancelled Read; callers should check it
                // once the collection is complete, because Read does not rethrow.
                if (_readException != null)
                {
                    log.Info("Returning exception", _readException);
                }
                return _readException;
            }
        }

        private bool _canceled;

        public void CancelAsync()
        {
            log.Info("Cancelling data load asynchronously");
            // This only sets the flag; rows already added stay in the collection.
            _canceled = true;
        }
    }
}
