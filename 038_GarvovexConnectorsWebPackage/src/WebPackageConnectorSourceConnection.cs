/*
 * Runs the connection test for a data source. The test reads the source id from the connection
 * properties and derives the connector id from it. It builds a request package for that source,
 * has the connector load a table into a test table writer, and then validates the table it got
 * back. Connect, Close and Dispose do nothing and IsConnected is always false, so no connection
 * stays open between calls. Each test creates its own connector wrapper, but every test shares the
 * logger, connector factory and source filter given to the constructor.
 */
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.WebPackage.QWC.TableWriters;
using Garvovex.Connectors.WebPackage.QWC;
using System;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Tables_and_Data;

namespace Garvovex.Connectors.WebPackage
{
    public class WebPackageConnectorSourceConnection : ISourceConnection, IDisposable
    {
        private readonly IQwcLogger _logger;
        private readonly IQwcConnectorFactory _qwc;
        private readonly ISourceFilter _sourceFilter;

        #region "Constructors"
        public WebPackageConnectorSourceConnection(IConnectionProperties connectionProperties, IQwcLogger logger, IQwcConnectorFactory qwc, ISourceFilter sourceFilter)
        {
            ConnectionProperties = connectionProperties;
            _logger = logger;
            _qwc = qwc;
            _sourceFilter = sourceFilter;
        }
        #endregion"Constructors"

        /// <summary>
        /// Reading this property always throws NotSupportedException, so callers must not expect an
        /// underlying connection object.
        /// </summary>
        public object NativeConnection => throw new NotSupportedException();

        public IConnectionProperties ConnectionProperties { get; }

        public bool IsConnected => false;

        public void Connect(EngineCallContext engineCallContext)
        {
        }

        /// <summary>
        /// Turns any exception from the private test into a false result, with the exception
        /// message copied into both out strings. On success both strings stay null.
        /// </summary>
        public bool TestConnect(EngineCallContext engineCallContext, out string message, out string detailMessage, string connectionName = null, string connectionId = null)
        {
            message = detailMessage = null;

            try
            {
                TestConnect(engineCallContext);
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                detailMessage = ex.Message;

                return false;
            }
        }


        /// <summary>
        /// Any failure here is thrown straight to the public overload, which reports it. The
        /// validation runs last because the test writer's table is only filled once OnRequestTable
        /// has returned.
        /// </summary>
        private void TestConnect(EngineCallContext engineCallContext)
        {
            // The test connect button will always be for a source.

            var sourceId = QwcIntegratedHelpers.GetSourceId(ConnectionProperties);
            // The connector id comes from the source id, so a test always reaches the connector
            // that owns the configured source.
            var connectorId = QwcIntegratedHelpers.GetConnectorId(sourceId);
            var conn = _qwc.CreateConnectorWrapper(connectorId, sourceId, engineCallContext);

            var progress = new QwcProgress(connectorId, _logger);
            var tableWriter = new TestConnectionTableWriter(_logger);
            var conversionParameters = WebPackageConnectorHelper.GetAllParameters(ConnectionProperties);

            // Unlike CallInternal in WspConnectorApiClient, this call passes no table name. The
            // name of the requested table is read back later from requestPackage.TableName for the
            // log line.
            var th = TableHelper.Create(_sourceFilter, conn.Connector, sourceId, conversionParameters, _qwc.ParamEncryptor, eEnvironment.Load);

            // Build the source request package
            var requestPackage = th.BuildRequestPackage(engineCallContext.AppId, eResponseFormat.NativeTable, tableWriter, progress);

            // 11/10/2018: save any updated settings
            th.SaveSettings(conn.ConnectorServices.Settings);

            var info = engineCallContext.ToAdditionalInfo();
            // The same info collection goes to the connector call and to the log entry, so both
            // carry the connector variant.
            info.Add("ConnectorVariant", conn.Connector.ConnectorContext.ConnectorVariant);

            // Send the request package to the connector which will call the request table on the source.
            conn.Connector.OnRequestTable(requestPackage, info);

            // Log table load info
            _logger.Info(this, QwcIntegratedHelpers.BuildTableLoadLogMsg(sourceId, requestPackage.TableName), info);

            // Validate table
            th.ValidateConnectionCheckTable(tableWriter.Table);
        }

        public void Close()
        {

        }

        #region IDisposable

        public void Dispose()
        {
        }
        #endregion IDisposable
    }
}
