/*
 * Wraps connection properties for the connector without opening any network link. Connect only
 * calls ToString on the properties cast to DataMarketConnectionProperties, Close clears a field,
 * and IsConnected always reports true. TestConnect runs that same check, turns any exception into
 * a message, and closes the connection in every case.
 */
using System;
using Garvovex.Connectors.Common.Source;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Services;
using Property = Garvovex.Connectors.Common.DataContracts.Property;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.DataMarket.DataContracts;

namespace Garvovex.Connectors.DataMarket
{
    public class DataMarketConnectorSourceConnection : ISourceConnection
    {
        private readonly IConnectionPropertiesFactory connectionPropertiesFactory;
        private readonly ISourceMetadataService sourceMetadataService;
        private object connection;

        public DataMarketConnectorSourceConnection(
            IConnectionPropertiesFactory connectionPropertiesFactory,
            ISourceMetadataService sourceMetadataService,
            IConnectionProperties connectionProperties
        )
        {
            this.connectionPropertiesFactory = connectionPropertiesFactory;
            this.sourceMetadataService = sourceMetadataService;
            ConnectionProperties = connectionProperties;
        }

        public object NativeConnection
        {
            get
            {
                return connection;
            }
        }

        public Garvovex.Connectors.Common.Metadata.IConnectionProperties ConnectionProperties { get; private set; }

        public bool TestConnect(out string message, out string detailMessage)
        {
            Boolean result = false;
            message = String.Empty;
            detailMessage = String.Empty;

            try
            {
                // If ConnectionProperties is not a DataMarketConnectionProperties, the as-cast in
                // Connect yields null and the ToString call throws, which shows up here as a
                // failed test.
                Connect(true);
                result = true;
            }
            catch (Exception ex)
            {
                // GetBaseException reports the innermost cause instead of a wrapper's message;
                // detailMessage carries only a fixed label.
                message = (ex.GetBaseException().Message);
                detailMessage = "error details:";
            }
            finally
            {
                Close();
            }
            return result;
        }

        public void Connect()
        {
            Connect(false);
        }

        private void Connect(bool testConnectOnly)
        {
            String r = (this.ConnectionProperties as DataMarketConnectionProperties).ToString();
        }

        public void Close()
        {
            connection = null;
        }

        public void Dispose()
        {
            Close();
        }

        public bool IsConnected
        {
            get
            {
                // Reports true even after Close or a failed Connect.
                return true;
            }
        }
    }
}
