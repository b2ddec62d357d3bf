/*
 * Runs a connector table request for a source and delivers its result through a DataTableWriter.
 * Call asks for CSV and hands each written table to the caller's handler. CallStreamed asks for
 * streamed output and copies the first cell of the table into a destination stream. Both go
 * through CallInternal, which creates the connector wrapper for the source id. It splits the
 * parameters into URL parameters and settings using TableHelper, stores the settings, then issues
 * the request. A web failure that carries a response body is rethrown as a
 * UserNotificationException.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.WebPackage;
using Garvovex.Connectors.WebPackage.QWC;
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;

namespace QvWebStorageProviderConnectorPackage.QWC
{
    public class ConnectorApiClient
    {
        public static void Call(ICommandContext commandContext,
            ISourceConnection sourceConnection,
            string sourceId,
            string tableName,
            NameValueCollection allParameters,
            IQwcLogger logger,
            IQwcConnectorFactory qwc,
            Action<DataTable> dataHandler)
        {
            var dataTableWriter = new DataTableWriter(dataHandler);

            CallInternal(commandContext, sourceConnection, sourceId, tableName, allParameters, eResponseFormat.Csv, dataTableWriter, logger, qwc);
        }

        public static void CallStreamed(ICommandContext commandContext,
            ISourceConnection sourceConnection,
            string sourceId,
            string tableName,
            NameValueCollection allParameters,
            Stream destinationStream,
            IQwcLogger logger,
            IQwcConnectorFactory qwc)
        {
            var dataTableWriter = new DataTableWriter((dt) =>
            {
                // A table with no rows, or whose first row has no cells, has nothing to copy, so
                // it is rejected before the first cell is read.
                if (dt.Rows.Count == 0 || dt.Rows[0].ItemArray.Length == 0)
                {
                    throw new Exception("The response table is empty.");
                }

                var responseContent = dt.Rows[0].ItemArray[0];

                // An Action<Stream> result writes its own content into the destination stream, so
                // the data never has to be held in the table.
                if (responseContent is Action<Stream> streamingResponse)
                {
                    streamingResponse(destinationStream);
                    if (logger.Level <= Logger.eVerboseLevel.Trace)
                    {
                        logger.Trace(typeof(ConnectorApiClient), "stream written", null);
                    }
                }
                else if (responseContent is byte[] byteResponse)
                {
                    // A byte[] result is written whole at the stream's current position; the
                    // stream is not flushed or rewound here.
                    destinationStream.Write(byteResponse, 0, byteResponse.Length);
                    if (logger.Level <= Logger.eVerboseLevel.Trace)
                    {
                        logger.Trace(typeof(ConnectorApiClient), "byte array written", null);
                    }
                }
                else
                {
                    // Any other type in the first cell, a string for example, is treated as an
                    // error rather than converted.
                    throw new Exception("Expecting stream handler or byte[] in response table");
                }
            });

            CallInternal(commandContext, sourceConnection, sourceId, tableName, allParameters, eResponseFormat.Streamed, dataTableWriter, logger, qwc);
        }

        private static void CallInternal(ICommandContext commandContext,
            ISourceConnection sourceConnection,
            string sourceId,
            string tableName,
            NameValueCollection allParameters,
            eResponseFormat responseFormat,
            ITableWriter tableWriter,
            IQwcLogger logger,
            IQwcConnectorFactory qwc)
        {
            var connectorWrapper = qwc.CreateConnectorWrapper(sourceId, commandContext.EngineCallContext);
            var progress = new QwcProgress(sourceId, logger);
            var requestInfo = new AdditionalRequestInfo(commandContext.EngineCallContext.AppId, responseFormat: responseFormat);

            if (logger.Level <= Logger.eVerboseLevel.Trace)
            {
                logger.Trace(typeof(ConnectorApiClient), "ConnectorApiClient.CallInternal, sourceId=" + sourceId + ", Table=" + tableName, commandContext.EngineCallContext.ToAdditionalInfo());
            }

            // Production is used both to pick URL parameters and settings and in the request
            // itself, so the two always agree on the environment.
            var environment = eEnvironment.Production;
            var Th = new TableHelper(sourceId, tableName);
            IEncryptor encryptor = connectorWrapper.ConnectorServices.ParamEncryptor;

            // URL parameters and settings are both taken from the same combined collection;
            // TableHelper decides for this source and table which entries belong to each, using
            // the connector's encryptor.
            var urlParameters = Th.GetActualUrlParams(encryptor, allParameters, environment);
            var request = new RequestPackage(tableName,
                                            environment,
                                            true,
                                            urlParameters,
                                            tableWriter, progress,
                                            requestInfo);

            var settingsParams = Th.GetActualSettingsParams(encryptor, allParameters, environment);
            // Settings are stored on the connector services before OnRequestTable is called, so
            // they are already there when the request runs.
            TableHelper.SaveSettings(connectorWrapper.ConnectorServices.Settings, settingsParams);

            try
            {
                // Exceptions thrown by the table writer's callback, such as the empty-table check
                // in CallStreamed, go through the same catch if they reach this call.
                connectorWrapper.Connector.OnRequestTable(request);
            }
            catch (Exception e)
            {
                var webExceptionDetails = WebExceptionDetails.FindAndParseWebException(e);
                // The exception is only replaced when a web exception is found and its response
                // body is non-empty; the body becomes the message shown to the user.
                if (webExceptionDetails != null && !string.IsNullOrEmpty(webExceptionDetails.ResponseBody))
                {
                    throw new UserNotificationException(webExceptionDetails.ResponseBody);
                }

                // A bare throw rethrows the original exception and keeps its stack trace.
                throw;
            }
        }
    }
}
