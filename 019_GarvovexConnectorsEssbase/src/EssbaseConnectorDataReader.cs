using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

using log4net;

using Garvovex.Connectors.Essbase.DataContracts;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Utilities;
using GarvovexView.Qvx.QvxLibrary;

using XMLA.Core;
using XMLA.Core.ResponseModel;
using XMLA.Core.XMLAService;

namespace Garvovex.Connectors.Essbase
{
    /// <summary>
    /// Runs the query over XMLA, reports the column metadata once, then streams converted rows into
    /// the supplied collection.
    /// </summary>
    public class EssbaseConnectorDataReader : IConnectorSourceDataReader, IEmbeddedMetadata
    {
        private readonly SourceQueryDescriptor sourceQueryDescriptor;

        private readonly CancellationTokenSource _cancellationTokenSource;
        private readonly ILog _log;

        public EssbaseConnectorDataReader(ISourceConnection connection, SourceQueryDescriptor sourceQueryDescriptor)
        {
            this.sourceQueryDescriptor = sourceQueryDescriptor;
            SourceConnection = connection;

            _cancellationTokenSource = new CancellationTokenSource();
            _log = LoggingService.GetLog();
        }


        public ISourceConnection SourceConnection { get; private set; }


        public void Read(BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext, GetDataOptions getDataOptions)
        {
            bool metadataRead = false;

            try
            {
                // Every property is trimmed before use, so leading or trailing spaces typed in the
                // connection dialog do not reach the server.
                XMLAService xmlaSvc = new XMLAService(SourceConnection.ConnectionProperties.GetConnectionProperty("xmlaServerAddress").Value.Trim(), SourceConnection.ConnectionProperties.GetConnectionProperty("xmlaServerPort").Value.Trim(), SourceConnection.ConnectionProperties.GetConnectionProperty("essbaseUser").Value.Trim(), SourceConnection.ConnectionProperties.GetConnectionProperty("essbasePassword").Value.Trim(), SourceConnection.ConnectionProperties.GetConnectionProperty("ssl").Value.Trim());
                string dataSource = SourceConnection.ConnectionProperties.GetConnectionProperty("dataSource").Value.Trim();
                string serverLocale = SourceConnection.ConnectionProperties.GetConnectionProperty("serverLocale").Value.Trim();

                CultureInfo cultureInfo;
                // A locale that is empty or not an integer falls back to the current culture
                // instead of failing the load.
                if (!string.IsNullOrEmpty(serverLocale) && int.TryParse(serverLocale, out int localeId))
                {
                    cultureInfo = CultureInfo.GetCultureInfo(localeId);
                }
                else
                {
                    cultureInfo = CultureInfo.CurrentCulture;
                }

                List<Column> colNames = xmlaSvc.ExecuteSchema(dataSource, sourceQueryDescriptor.SourceQueryText);
                // Duplicate captions are renamed so each field name is unique; the appended suffix
                // is built from the " ({})" pattern with a counter starting at 1.
                colNames.MakeUniqueNames(f => f.Caption, (info, s) => info.Caption = s, " ({})", 1);

                List<FieldInfo> fields = new List<FieldInfo>();
                foreach (Column col in colNames)
                {
                    FieldInfo fi = new FieldInfo(col.Caption);
                    fields.Add(fi);
                }

                // The result is always exposed as one table named QueryResult, whatever the query
                // text.
                TableInfo tableInfo = new TableInfo("QueryResult", null, fields.ToArray(), null);

                // Metadata must be announced before any row is added; the flag then tells the
                // error handler that no second notification is due.
                OnMetadataReadComplete.Invoke(this, new MetadataReadCompleteEventArgs(tableInfo));
                metadataRead = true;

                IEnumerable<Row> rows = xmlaSvc.Execute(dataSource, sourceQueryDescriptor.SourceQueryText, colNames, false);
                foreach (Row row in rows)
                {
                    // Cancellation is checked once per row, so a row already being built is
                    // finished before the loop stops.
                    if (_cancellationTokenSource.IsCancellationRequested)
                    {
                        _log.Debug("Cancellation Requested");
                        // Quit the read if cancellation has been requested
                        break;
                    }

                    List<object> dataRowValues = new List<object>();

                    for (int i = 0; i < colNames.Count; i++)
                    {
                        // A row whose cell count differs from the column count gets no values at
                        // all and is still added as an empty array.
                        if (row.Cells.Count == colNames.Count)
                        {
                            if (!string.IsNullOrEmpty(row.Cells[i]))
                            {
                                // Numbers are parsed with the server locale so decimal and group
                                // separators match the server's formatting; a cell that fails to
                                // parse stays as its raw string.
                                if (colNames[i].Type.ToLower() == "xsd:double" && double.TryParse(row.Cells[i], NumberStyles.Any, cultureInfo, out double resultDbl))
                                {
                                    dataRowValues.Add(resultDbl);
                                }
                                else if (colNames[i].Type.ToLower() == "xsd:int" && int.TryParse(row.Cells[i], NumberStyles.Any, cultureInfo, out int resultInt))
                                {
                                    dataRowValues.Add(resultInt);
                                }
                                else
                                {
                                    dataRowValues.Add(row.Cells[i]);
                                }
                            }
                            else
                            {
                                // Null or empty cells become an empty string rather than null.
                                dataRowValues.Add(string.Empty);
                            }
                        }
                    }

                    // Passing the token lets a blocked add on a full collection end with
                    // OperationCanceledException.
                    sourceDataRows.Add(dataRowValues.ToArray(), _cancellationTokenSource.Token);
                }
            }
            catch (OperationCanceledException)
            {
                _log.Debug("DataSourceReader: dataReader.Read() loop aborted.");
            }
            catch (Exception e)
            {
                ReadException = new SourceDataReadException("Error reading data", e.GetBaseException());
                _log.Error("Error processing data:");
                _log.Error(e.GetBaseException().Message);

                // If the schema call failed, the caller is still waiting for metadata, so the
                // failure is reported through the same event.
                if (metadataRead == false)
                {
                    // Notify caller metadata read failed
                    OnMetadataReadComplete.Invoke(this, new MetadataReadCompleteEventArgs(e));
                }
            }
            finally
            {
                // Always completing the collection releases the consumer, even after an error or
                // cancellation.
                sourceDataRows.CompleteAdding();
            }
        }


        public void CancelAsync()
        {
            throw new Exception("Cancel - Abort reading.");
        }


        /*
         * Optional: implement data preview
         *
         * This implementation is static - it does not actually connect to the underlying source
         * but instead returns a fixed table of values.
         *
         * It is used to demonstrate the preview function in the Garvovex GUI.
         *
         * Return values as string.
         */
        public PreviewDataResult PreviewData(int rowCount, EngineCallContext engineCallContext)
        {
            List<PreviewDataRow> previewData = new List<PreviewDataRow>();

            try
            {
                // Connecting first makes preview fail into an empty result when the connection
                // cannot be opened.
                SourceConnection.Connect(engineCallContext);

                // The first row holds column headers and the rows after it hold the values.
                previewData.AddRange(
                    new PreviewDataRow[]
                        {
                            new PreviewDataRow(new[] { "MyString", "MyMultByteString", "MyInt", "MyDate", "MyTime", "MyTimestamp", "MyInterval" }),
                            new PreviewDataRow(new[] { "val01", "val02", "val03", "val04", "val05", "val06", "val07" }),
                            new PreviewDataRow(new[] { "val11", "val12", "val13", "val14", "val15", "val16", "val17" })
                        });
            }
            catch (Exception e)
            {
                _log.Error("Error previewing data:");
                _log.Error(e.Message);
            }
            finally
            {
                // The connection is closed even if the preview fails, so no state is kept between
                // previews.
                SourceConnection.Close();
            }

            return new PreviewDataResult(previewData);
        }

        /*
         * Event handler: handle metadata read complete
         * This is an EventHandler to demonstrate de-coupling of the source data reader reporting operation results:
         * success (table) or failure (exception) - from the interface contract.
         * In this way, error handling can be decoupled from normal metadata handling processing
         * and other handler logic can be added here as required without changing the class interface.
         * 
         * The connector can trigger one of the event handling methods by triggering the event:
         *      OnMetadataReadComplete.Invoke(this, new MetadataReadCompleteEventArgs(tableInfo));
         * with a table param on normal completion, or:
         *      OnMetadataReadComplete.Invoke(this, new MetadataReadCompleteEventArgs(ex));
         * with an exception param on failure.
         * 
         * This pattern allows for more complex or granular error/item reporting on completion of the read in the future.
         * 
         * Note: although this event is defined ad-hoc, any event-based contract will work.
         */
        public event EventHandler<MetadataReadCompleteEventArgs> OnMetadataReadComplete;


        public Exception ReadException { get; private set; }
    }
}
