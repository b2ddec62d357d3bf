/*
 * Sends one table request to a connector and hands the reply back to the caller in one of several
 * shapes. Every public method wraps a callback in a WspDataTableWriter and passes it to
 * CallInternal. CallInternal creates the connector wrapper, builds the request package from the
 * table name and parameters, saves settings and calls OnRequestTable. The connector then pushes
 * its result tables through the writer, which runs the callback on each one. Call passes every
 * table to the caller as it is. The other methods expect one value in the first cell of the first
 * row: a raw response, stream content to copy, or a gRPC download or upload handler.
 */
using APIConnectorInterfaces;
using GarvovexView.Qvx.QvxLibrary;
using System.Collections.Specialized;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Data;
using System.IO;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.RawResponse;
using APIConnectorInterfaces.GrpcSupport;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.QWC.TableWriters;

namespace Garvovex.Connectors.WebPackage.Wsp
{
    public static class WspConnectorApiClient
    {
        /// <summary>
        /// This is the only method that asks for eResponseFormat.TableWriter; all the others
        /// request NativeTable.
        /// </summary>
        public static void Call(ISourceFilter sourceFilter, EngineCallContext engineCallContext, string connectorId, string sourceId, string tableName, NameValueCollection allParameters, IQwcLogger logger, IQwcConnectorFactory qwc, Action<DataTable> dataHandler)
        {
            var tableWriter = new WspDataTableWriter(dataHandler, logger);

            CallInternal(sourceFilter, engineCallContext, connectorId, sourceId, tableName, allParameters, eResponseFormat.TableWriter, tableWriter, logger, qwc);
        }

        public static IRawResponse CallGetStream(ISourceFilter sourceFilter, EngineCallContext engineCallContext, string connectorId, string sourceId, string tableName, NameValueCollection allParameters, IQwcLogger logger, IQwcConnectorFactory qwc)
        {
            // Assigned inside the callback during CallInternal. It stays null if the connector
            // never writes a table.
            IRawResponse rr = null;

            var tableWriter = new WspDataTableWriter(dt =>
            {
                // A table with no rows, or a first row with no columns, counts as empty.
                if (dt.Rows.Count == 0 || dt.Rows[0].ItemArray.Length == 0)
                {
                    throw new Exception("The response table is empty.");
                }

                var responseData = dt.Rows[0].ItemArray[0];
                if (responseData == null)
                {
                    throw new Exception("Null returned in response table.");
                }

                // Only the first cell is read, and any further rows or columns are ignored.
                if (responseData is IRawResponse)
                {
                    rr = responseData as IRawResponse;
                    if (logger.Level <= eLogLevel.TRACE)
                    {
                        logger.Trace(typeof(WspConnectorApiClient), "IRawResponse returned");
                    }
                }
                else
                {
                    throw new Exception("Expecting a IRawResponse from connector/source.");
                }
            }, logger);

            CallInternal(sourceFilter, engineCallContext, connectorId, sourceId, tableName, allParameters, eResponseFormat.NativeTable, tableWriter, logger, qwc);

            return rr;
        }

        /// <summary>
        /// Copies the connector's reply into destinationStream inside the callback, so the data is
        /// written while OnRequestTable runs. The stream is neither rewound nor closed here.
        /// </summary>
        public static void CallStreamed(ISourceFilter sourceFilter, EngineCallContext engineCallContext, string connectorId, string sourceId, string tableName, NameValueCollection allParameters, Stream destinationStream, IQwcLogger logger, IQwcConnectorFactory qwc)
        {
            var tableWriter = new WspDataTableWriter(dt =>
            {
                if (dt.Rows.Count == 0 || dt.Rows[0].ItemArray.Length == 0)
                {
                    throw new Exception("The response table is empty.");
                }

                if (dt.Rows[0].ItemArray[0] == null)
                {
                    throw new Exception("Null returned in response table.");
                }

                var responseData = dt.Rows[0].ItemArray[0];
                if (responseData is Action<Stream>)
                {
                    var streamAction = responseData as Action<Stream>;
                    // The connector-provided action writes to the stream itself.
                    streamAction(destinationStream);
                    if (logger.Level <= eLogLevel.TRACE)
                    {
                        logger.Trace(typeof(WspConnectorApiClient), "stream written");
                    }
                }
                else if (responseData is byte[])
                {
                    var byteArray = (byte[])responseData;
                    destinationStream.Write(byteArray, 0, byteArray.Length);
                    if (logger.Level <= eLogLevel.TRACE)
                    {
                        logger.Trace(typeof(WspConnectorApiClient), "byte array written");
                    }
                }
                else if (responseData is IRawResponse)
                {
                    // The raw response's stream is disposed by the using block once it has been
                    // copied.
                    using (var fileStream = (responseData as IRawResponse).GetStream())
                    {
                        fileStream.CopyTo(destinationStream);
                    }
                }
                else
                {
                    throw new Exception(string.Format("Expecting Action<string>, byte[] or IRawResponse in response table but {0} found.", responseData.GetType()));
                }
            }, logger);

            CallInternal(sourceFilter, engineCallContext, connectorId, sourceId, tableName, allParameters, eResponseFormat.NativeTable, tableWriter, logger, qwc);
        }

        /// <summary>
        /// Requires exactly one row, which is stricter than CallGetStream, where extra rows are
        /// ignored. The captured handler is null if no table is written.
        /// </summary>
        public static IGrpcDownloadHandler GetDownloadHandler(ISourceFilter sourceFilter, EngineCallContext engineCallContext, string connectorId, string sourceId, string tableName, NameValueCollection allParameters, IQwcLogger logger, IQwcConnectorFactory qwc)
        {
            IGrpcDownloadHandler dh = null;

            var tableWriter = new WspDataTableWriter(dt =>
            {
                if (dt.Rows.Count != 1 || dt.Rows[0].ItemArray.Length == 0)
                {
                    throw new Exception("The response table is empty.");
                }

                var responseData = dt.Rows[0].ItemArray[0];
                if (responseData == null)
                {
                    throw new Exception("Null returned in response table.");
                }

                if (responseData is IGrpcDownloadHandler)
                {
                    dh = responseData as IGrpcDownloadHandler;
                    if (logger.Level <= eLogLevel.TRACE)
                    {
                        logger.Trace(typeof(WspConnectorApiClient), "IGrpcDownloadHandler returned");
                    }
                }
                else
                {
                    throw new Exception("Expecting a IGrpcDownloadHandler from connector/source.");
                }
            }, logger);

            CallInternal(sourceFilter, engineCallContext, connectorId, sourceId, tableName, allParameters, eResponseFormat.NativeTable, tableWriter, logger, qwc);

            return dh;
        }

        /// <summary>
        /// Same contract as GetDownloadHandler, but it expects an IGrpcUploadHandler in the single
        /// cell.
        /// </summary>
        public static IGrpcUploadHandler GetUploadHandler(ISourceFilter sourceFilter, EngineCallContext engineCallContext, string connectorId, string sourceId, string tableName, NameValueCollection allParameters, IQwcLogger logger, IQwcConnectorFactory qwc)
        {
            IGrpcUploadHandler uh = null;

            var tableWriter = new WspDataTableWriter(dt =>
            {
                if (dt.Rows.Count != 1 || dt.Rows[0].ItemArray.Length == 0)
                {
                    throw new Exception("The response table is empty.");
                }

                var responseData = dt.Rows[0].ItemArray[0];
                if (responseData == null)
                {
                    throw new Exception("Null returned in response table.");
                }

                if (responseData is IGrpcUploadHandler)
                {
                    uh = responseData as IGrpcUploadHandler;
                    if (logger.Level <= eLogLevel.TRACE)
                    {
                        logger.Trace(typeof(WspConnectorApiClient), "IGrpcUploadHandler returned");
                    }
                }
                else
                {
                    throw new Exception("Expecting a IGrpcUploadHandler from connector/source.");
                }
            }, logger);

            CallInternal(sourceFilter, engineCallContext, connectorId, sourceId, tableName, allParameters, eResponseFormat.NativeTable, tableWriter, logger, qwc);

            return uh;
        }

        /// <summary>
        /// The order matters. Settings are saved after the request package is built and before the
        /// connector runs, and the tables reach tableWriter only while OnRequestTable runs.
        /// Exceptions thrown by a callback therefore surface from this method.
        /// </summary>
        private static void CallInternal(ISourceFilter sourceFilter, EngineCallContext engineCallContext, string connectorId, string sourceId, string tableName, NameValueCollection allParameters, eResponseFormat responseFormat, ITableWriter tableWriter, IQwcLogger logger, IQwcConnectorFactory qwc)
        {
            var connector = qwc.CreateConnectorWrapper(connectorId, sourceId, engineCallContext);
            var progress = new QwcProgress(connectorId, logger);

            // Unlike the other trace calls in this file, this one is not guarded by a level check.
            logger.Trace(typeof(WspConnectorApiClient), "WspConnectorApiClient.CallInternal, connectorId=" + connectorId + ", Table=" + tableName, engineCallContext.ToAdditionalInfo());

            // This Create overload is given the table name directly, unlike the connection test,
            // which lets the request package choose the table.
            var th = TableHelper.Create(sourceFilter, connector.Connector, sourceId, tableName, allParameters, qwc.ParamEncryptor);

            // Build the source request package
            var requestPackage = th.BuildRequestPackage(engineCallContext.AppId, responseFormat, tableWriter, progress);

            // 11/10/2018: save any updated settings
            th.SaveSettings(connector.ConnectorServices.Settings);

            // The same info collection, now including the connector variant, goes to the connector
            // call and to the log entry.
            var additionalInfo = engineCallContext.ToAdditionalInfo();
            additionalInfo.Add("ConnectorVariant", connector.Connector.ConnectorContext.ConnectorVariant);

            // Send the request package to the connector which will call the request table on the source.
            connector.Connector.OnRequestTable(requestPackage, additionalInfo);

            // Log table load info
            logger.Info(typeof(WspConnectorApiClient), QwcIntegratedHelpers.BuildTableLoadLogMsg(sourceId, tableName), additionalInfo);
        }
    }

    // Passes each returned data table to the provided Action.
    internal class WspDataTableWriter : ITableWriter
    {
        /// <summary>
        /// The callback supplied by the caller. It decides what a written table means.
        /// </summary>
        private readonly Action<DataTable> _onWriteTableComplete;

        private readonly IQwcLogger _logger;

        /// <summary>
        /// Counts the writes on this instance and is used only in the trace message.
        /// </summary>
        private int _numberOfWrites;

        public WspDataTableWriter(Action<DataTable> onWriteTableComplete, IQwcLogger logger)
        {
            _onWriteTableComplete = onWriteTableComplete;
            _logger = logger;
        }

        /// <summary>
        /// Column names are made compatible before the callback sees the table. If the callback
        /// throws, the exception leaves WriteTable before the trace; otherwise the method always
        /// returns true. The extra info argument is ignored.
        /// </summary>
        public bool WriteTable(DataTable dt, AdditionalWriteTableInfo x = null)
        {
            _numberOfWrites++;
            TableWriterHelper.EnsureColumnNamesGarvovexCompatible(dt);
            _onWriteTableComplete(dt);
            _logger.Trace(this, $"{nameof(WriteTable)}: Wrote {dt.Rows.Count} rows, {_numberOfWrites} writes in total");
            return true;
        }
    }
}
