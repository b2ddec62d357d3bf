/*
 * Tests a connection through the default test service, but leaves out the connection name and id.
 * Each call goes straight to the base implementation; only the name and id arguments are changed.
 */
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.Wsp.Services
{
    public class TestConnectionServiceStorageProvider : DefaultTestConnectionService
    {
        public TestConnectionServiceStorageProvider(ISourceConnectionFactory sourceConnectionFactory) : base(sourceConnectionFactory)
        {
        }

        // Overridden to ignore the connection name and id, we don't use them
        public override bool Test(IConnectionProperties properties, out string message, out string detailMessage, EngineCallContext engineCallContext, string connectionName = null, string connectionId = null)
        {
            // A null is passed in place of the caller's connection name, and connectionId is left
            // at its default. The base test therefore sees neither value.
            return base.Test(properties, out message, out detailMessage, engineCallContext, (string)null);
        }
    }
}
