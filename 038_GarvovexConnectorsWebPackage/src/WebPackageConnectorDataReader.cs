/*
 * Streams one table from a Qwc connector to the engine, either as load rows pushed into a
 * BlockingCollection or as a capped preview list. Read and PreviewData both go through
 * GetDataFromQwcConnector, which resolves the source and connector ids from the connection
 * properties and merges connection and table properties into parameters. It then builds a request
 * package through TableHelper and calls OnRequestTable with the given table writer. Read reports
 * table metadata through OnMetadataReadComplete and does not rethrow; a failure is stored in
 * ReadException, and the event is still raised with a fallback TableInfo. CancelAsync cancels the
 * token used for row adds and sets the flag that QwcProgress polls during a load.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.QWC.Logging;
using Garvovex.Connectors.WebPackage.QWC.TableWriters;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage
{
    public class WebPackageConnectorDataReader : IConnectorSourceDataReader, IEmbeddedMetadata
    {
        private readonly SourceQueryDescriptor _sourceQueryDescriptor;
        private readonly IQwcLogger _connectorLogger;
        private readonly IQwcConnectorFactory _connectorFactory;
        private readonly ISourceFilter _sourceFilter;
        /// <summary>
        /// Set only by CancelAsync and read through the QwcProgress cancel callback during a load.
        /// </summary>
        private bool _isCancelled;
        public ISourceConnection SourceConnection { get; }
        public event EventHandler<MetadataReadCompleteEventArgs> OnMetadataReadComplete;
        public bool IsConnectAndSelectValid { get; private set; }
        /// <summary>
        /// Read swallows its exceptions, so callers must check this after the collection completes;
        /// it wraps a message from GetExceptionMessage.
        /// </summary>
        public Exception ReadException { get; private set; }

        /// <summary>
        /// Every sourceDataRows.Add receives this token, so after cancellation a blocked or later
        /// Add throws OperationCanceledException, which Read's catch handles like any other
        /// failure.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource =
            new CancellationTokenSource();

        public WebPackageConnectorDataReader(
            IQwcLoggerFactory loggerFactory,
            ISourceConnection connection,
            SourceQueryDescriptor sourceQueryDescriptor,
            IQwcConnectorFactory connectorFactory,
            ISourceFilter sourceFilter)
        {
            _sourceQueryDescriptor = sourceQueryDescriptor;
            SourceConnection = connection;

            var sourceId = QwcIntegratedHelpers.GetSourceId(SourceConnection.ConnectionProperties);
            var connectorId = QwcIntegratedHelpers.GetConnectorId(sourceId);

            // No engine call context exists at construction, so the logger is created with the
            // unavailable context.
            _connectorLogger = loggerFactory.CreateConnectorLogger(connectorId,
                EngineCallContext.UnavailableEngineCallContext);

            _connectorFactory = connectorFactory;
            _sourceFilter = sourceFilter;
        }

        /// <summary>
        /// metadataReadComplete records whether onTableInfo has already raised the event, so the
        /// catch block raises it only when it has not yet been raised.
        /// </summary>
        public void Read(BlockingCollection<object[]> sourceDataRows,
            EngineCallContext engineCallContext, GetDataOptions getDataOptions = null)
        {
            bool metadataReadComplete = false;
            // Starts true and is cleared only for invalid-parameter aggregate or no-rows
            // exceptions.
            IsConnectAndSelectValid = true;
            try
            {
                var isMetadataWithData = _sourceQueryDescriptor.MetadataLoadedWithData;
                DebugHelper.Assert(isMetadataWithData);

                if (OnMetadataReadComplete == null)
                {
                    throw new QwcException("The callback OnMetadataReadComplete must be set when MetadataLoadedWithData is true.");
                }

                Action<TableInfo> onTableInfo = tableInfo =>
                {
                    OnMetadataReadComplete.Invoke(this, new MetadataReadCompleteEventArgs(tableInfo, engineCallContext));
                    metadataReadComplete = true;
                };

                // With batchSize 1 the else branch is taken, and each row array is added to the
                // collection as its own item.
                int batchSize = 1;

                RowBatch rowBatch = null;
                Action<object[]> rowWriter;
                if (batchSize > 1)
                {
                    rowBatch = new RowBatch(batchSize);

                    rowWriter = outputRow =>
                    {
                        rowBatch.Rows.Add(outputRow);

                        if (rowBatch.Rows.Count == batchSize)
                        {
                            sourceDataRows.Add(new object[] {rowBatch}, _cancellationTokenSource.Token);
                            rowBatch = new RowBatch(batchSize);
                        }
                    };
                }
                else
                {
                    rowWriter = rows => { sourceDataRows.Add(rows, _cancellationTokenSource.Token); };
                }

                // The writer reports the table's schema through onTableInfo and each output row
                // through rowWriter.
                QwcQvxTableWriter tableWriter = new QwcQvxTableWriter(
                    _sourceQueryDescriptor.TableName,
                    _sourceQueryDescriptor.Fields.Select(a => a.Name),
                    _sourceQueryDescriptor.HasStarSyntaxSpecified,
                    onTableInfo,
                    rowWriter,
                    _connectorLogger);

                // eRuntime marks a full load, as opposed to the preview environment used by
                // PreviewData.
                GetDataFromQwcConnector(tableWriter, engineCallContext, eEnvironment.eRuntime);

                if (rowBatch != null && rowBatch.Rows.Count > 0)
                {
                    sourceDataRows.Add(new object[] {rowBatch}, _cancellationTokenSource.Token);
                }
            }
            catch (Exception ex)
            {
                if (ex is APIConnectorAggregateInvalidParameterException) IsConnectAndSelectValid = false;

                if (ex is APIConnectorNoRowsException) IsConnectAndSelectValid = false;

                string summaryMessage = GetExceptionMessage(engineCallContext, ex);

                ReadException = new UserNotificationException(summaryMessage, ex);
                // The fallback TableInfo holds only the table name under star syntax and otherwise
                // the requested fields, and the exception is attached to the event args.
                if (!metadataReadComplete)
                {
                    DebugHelper.Assert(OnMetadataReadComplete != null);
                    var args = new MetadataReadCompleteEventArgs(
                        _sourceQueryDescriptor.HasStarSyntaxSpecified
                            ? new TableInfo(_sourceQueryDescriptor.TableName)
                            : new TableInfo(_sourceQueryDescriptor.TableName, null, _sourceQueryDescriptor.Fields.ToArray()),
                        engineCallContext, ex);
                    OnMetadataReadComplete.Invoke(this, args);
                }
            }
            finally
            {
                // CompleteAdding runs in finally so a consumer waiting on the collection is
                // released after success or failure.
                sourceDataRows.CompleteAdding();
            }
        }

        public void CancelAsync()
        {
            // Cancelling the token first releases an Add that is waiting on a full collection; the
            // flag then stops the connector through QwcProgress.
            _cancellationTokenSource.Cancel();
            _isCancelled = true;
            _connectorLogger.Info(this, "Cancelling read...");
        }


        /// <summary>
        /// Connect and Close bracket the read. An invalid-parameter aggregate becomes a
        /// TablePropertiesValidationException with one name/value pair per parameter.
        /// APIConnectorException and QwcException become UserNotificationException, and any other
        /// exception propagates unchanged.
        /// </summary>
        public PreviewDataResult PreviewData(int rowCount,
            EngineCallContext engineCallContext)
        {
            var previewDataRow = new List<PreviewDataRow>();
            try
            {
                SourceConnection.Connect(engineCallContext);
                ITableWriter tableWriter =
                    new QwcQvxTablePreviewWriter(previewDataRow, rowCount, _connectorLogger);
                GetDataFromQwcConnector(tableWriter, engineCallContext, eEnvironment.eLoadContextPreview);
            }
            catch (APIConnectorAggregateInvalidParameterException eX)
            {
                throw new TablePropertiesValidationException(eX.Exceptions.Select(p =>
                        new NameValuePair(p.ParameterKey, p.Message))
                    .ToArray(), string.Empty);
            }
            catch (Exception eX) when (eX is APIConnectorException || eX is QwcException)
            {
                string exceptionMsg = GetExceptionMessage(engineCallContext, eX);

                _connectorLogger.Error(this, eX, "Exception previewing data: " + exceptionMsg, engineCallContext.ToAdditionalInfo());

                // The message is capped at 1000 characters by EXT_CapLength before any line
                // numbering is added.
                string summaryMessage = exceptionMsg.EXT_CapLength(1000);
                summaryMessage = PrefixLinesWithLineNumbersIfAnyDups(summaryMessage);

                throw new UserNotificationException(summaryMessage, eX);
            }
            finally
            {
                SourceConnection.Close();
            }

            return new PreviewDataResult(previewDataRow, previewDataRow.Count);
        }

        /// <summary>
        /// Splits on "\n", "\r" and Environment.NewLine. If any line repeats, every line gets a "n:
        /// " prefix and the lines are joined with "\n"; for example "a\nb\na" becomes "1: a\n2:
        /// b\n3: a". Otherwise the text is returned unchanged.
        /// </summary>
        private string PrefixLinesWithLineNumbersIfAnyDups(string txt)
        {
            string[] split = txt.Split(new[] {"\n", "\r", System.Environment.NewLine}, StringSplitOptions.None);

            if (split.GroupBy(a => a).Where(a => a.Count() > 1).Any())
            {
                _connectorLogger.Warn(this, "Adding line numbers to error message to ensure it is shown in UI.");
                int line = 1;
                // The closure increments line as the Select runs, and ToList evaluates it once, so
                // the numbers run 1 to n in order.
                var linesWithLns = split.Select(a => $"{line++}: {a}").ToList();
                return string.Join("\n", linesWithLns);
            }
            return txt;
        }

        private void GetDataFromQwcConnector(ITableWriter tableWriter,
            EngineCallContext engineCallContext, eEnvironment environment)
        {
            var sourceId = QwcIntegratedHelpers.GetSourceId(SourceConnection.ConnectionProperties);
            var connectorId = QwcIntegratedHelpers.GetConnectorId(sourceId);
            var connectorWrapper = _connectorFactory.CreateConnectorWrapper(
                connectorId, sourceId, engineCallContext);

            QwcProgress qwcProgress = new QwcProgress(connectorId, _connectorLogger);
            // A preview stops once the writer holds all requested rows, while a load stops only
            // after CancelAsync.
            if (tableWriter is QwcQvxTablePreviewWriter writer)
            {
                qwcProgress.SetIsCancelled(() => writer.HasWrittenAllPreviewData, "preview");
            }
            else
            {
                qwcProgress.SetIsCancelled(() => _isCancelled, "load");
            }

            var parameters =
                WebPackageConnectorHelper.GetAllParameters(SourceConnection.ConnectionProperties);
            // Table-level properties with non-empty values override connection parameters that
            // have the same name.
            WebPackageConnectorHelper.SetParameterValues(parameters,
                _sourceQueryDescriptor.SingleTableInfo.PropertiesList);

            _connectorLogger.Trace(this, $"GetDataFromQwcConnector(), sourceId={sourceId}, connectorId={connectorId}, Table={_sourceQueryDescriptor.TableName}", engineCallContext.ToAdditionalInfo());

            TableHelper tableHelper = TableHelper.Create(_sourceFilter, connectorWrapper.Connector, sourceId,
                _sourceQueryDescriptor.TableName,
                parameters, _connectorFactory.ParamEncryptor, environment);

            string[] requestedFields = _sourceQueryDescriptor.SingleTableInfo.PropertiesList.Select(a => a.Name).ToArray();

            // Requested field names are validated before the request package is built.
            tableHelper.ValidateProperties(requestedFields, _connectorLogger);
            RequestPackage requestPackage = tableHelper.BuildRequestPackage(engineCallContext.AppId,
                APIConnectorInterfaces.Interfaces.Connector_Interfaces.eResponseFormat.Xml,
                tableWriter,
                qwcProgress);
            // Settings are saved to the connector's services before OnRequestTable runs.
            tableHelper.SaveSettings(connectorWrapper.ConnectorServices.Settings);

            var additionalInfo = engineCallContext.ToAdditionalInfo();
            // ConnectorVariant is added to the additional info passed to OnRequestTable and used
            // in the completion log entry.
            additionalInfo.Add("ConnectorVariant", connectorWrapper.Connector.ConnectorContext.ConnectorVariant);
            connectorWrapper.Connector.OnRequestTable( requestPackage, additionalInfo);
            _connectorLogger.Info(this, QwcIntegratedHelpers.BuildTableLoadLogMsg(sourceId, requestPackage.TableName), additionalInfo);
        }

        /// <summary>
        /// Prefers an APIConnectorException's detailed message, then a parsed web-exception summary
        /// joined with ", ", and otherwise ex.Message. An error while extracting the details is
        /// logged, and ex.Message is returned instead.
        /// </summary>
        private string GetExceptionMessage(EngineCallContext engineCallContext, Exception ex)
        {
            try
            {
                if (ex is APIConnectorException apiException && apiException.HasDetailedMessage)
                {
                    return apiException.DetailedMessage;
                }

                WebExceptionDetails details = WebExceptionDetails.FindAndParseWebException(ex);
                if (details != null)
                {
                    return details.GetAsSummaryString(", ");
                }
            }
            catch (Exception detailsException)
            {
                _connectorLogger.Error(this, detailsException, "Exception getting exception details", engineCallContext.ToAdditionalInfo());
            }

            return ex.Message;
        }
    }
}
