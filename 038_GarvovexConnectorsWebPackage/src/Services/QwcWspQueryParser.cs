using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.Wsp.Services;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.Services
{
    /// <summary>
    /// Implements IQueryParserService by passing the query on to the WSP parser for file sources
    /// or to the Irony parser otherwise.
    /// </summary>
    public class QwcWspQueryParser : IQueryParserService
    {
        private readonly IQwcLogger _logger;

        /// <summary>
        /// Initializes the class instance.
        /// </summary>
        /// <param name="logger"></param>
        public QwcWspQueryParser(IQwcLogger logger)
        {
            _logger = logger;

        }

        /// <summary>
        /// Picks a parser for each call based on the source id in the connection properties, and a
        /// new parser instance is made every time.
        /// </summary>
        public SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query,
            EngineCallContext engineCallContext, GetTableMetadataParameters tableMetadataParameters = null)
        {
            // Pass through to the WSP or Irony parser.
            string sourceId = QwcIntegratedHelpers.GetSourceId(sourceConnection.ConnectionProperties);
            IQueryParserService parserService = null;
            // File sources use the WSP parser; every other source uses the Irony SELECT grammar.
            if (QwcIntegratedHelpers.IsFileSource(sourceId))
            {
                parserService = new WebStorageProviderQueryParserService();
            }
            else
            {
                parserService = new IronyWebPackageQueryParserService(_logger);
            }
            _logger.Trace(this, $"{nameof(sourceId)}={sourceId}, parser={parserService?.GetType().Name}", null);
            return parserService.Parse(sourceConnection, query, engineCallContext, tableMetadataParameters);
        }
    }
}
