/*
 * Holds the connection properties for the Essbase connector and tracks connection state in a
 * single object field. IsConnected and NativeConnection both read that field, and Close sets it to
 * null; Dispose only calls Close. TestConnect and the public Connect both route through the
 * private Connect(bool), whose body is empty. The data reader builds its own XMLA service from
 * ConnectionProperties rather than using NativeConnection.
 */
using System;

using log4net;

using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;

using XMLA.Core;
using XMLA.Core.XMLAService;

namespace Garvovex.Connectors.Essbase
{
    public class EssbaseConnectorSourceConnection : ISourceConnection, IDisposable
    {
        private readonly IConnectionPropertiesFactory connectionPropertiesFactory;
        private readonly ISourceMetadataService sourceMetadataService;

        private object connection;

        public EssbaseConnectorSourceConnection(IConnectionPropertiesFactory connectionPropertiesFactory, ISourceMetadataService sourceMetadataService, IConnectionProperties connectionProperties)
        {
            this.connectionPropertiesFactory = connectionPropertiesFactory;
            this.sourceMetadataService = sourceMetadataService;
            ConnectionProperties = connectionProperties;
        }

        public object NativeConnection { get { return connection; } }


        public IConnectionProperties ConnectionProperties { get; private set; }


        public bool IsConnected
        {
            get { return connection != null; }
        }

        /// <summary>
        /// Returns true once Connect(testConnectOnly: true) completes. If it throws, the base
        /// exception's message goes into message and the result stays false. Close runs in the
        /// finally block in both cases, so a test leaves the connection field null. detailMessage
        /// is always null.
        /// </summary>
        public bool TestConnect(GarvovexView.Qvx.QvxLibrary.EngineCallContext engineCallContext, out string message, out string detailMessage, string connectionName = null, string connectionId = null)
        {
            bool result = false;
            message = string.Empty;

            try
            {
                Connect(testConnectOnly: true);
                result = true;
            }
            catch (Exception e)
            {
                message = e.GetBaseException().Message;
            }
            finally
            {
                Close();
            }

            detailMessage = null;

            return result;
        }


        public void Connect(GarvovexView.Qvx.QvxLibrary.EngineCallContext engineCallContext)
        {
            Connect(testConnectOnly: false);
        }


        private void Connect(bool testConnectOnly)
        {
        }


        public void Close()
        {
            // close connection
            connection = null;
        }


        public void Dispose()
        {
            Close();
        }
    }
}
