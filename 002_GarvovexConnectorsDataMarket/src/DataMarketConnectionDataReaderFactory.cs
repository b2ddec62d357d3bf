/*
 * Creates a DataMarketConnectorDataReader for each connection and query descriptor, and gives
 * every reader the one Helpers instance passed to the factory's constructor. The default query
 * descriptor ignores the table, the source metadata and the field parameters, and is a simple
 * descriptor with empty query text.
 */
using Garvovex.Connectors.Common;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Source;


namespace Garvovex.Connectors.DataMarket
{
    public class DataMarketConnectionDataReaderFactory : IConnectorSourceDataReaderFactory
    {
        private readonly Helpers helpers;

        public DataMarketConnectionDataReaderFactory(
            Helpers helpers
        )

        {
            this.helpers = helpers;
        }
        public IConnectorSourceDataReader Create(
            ISourceConnection sourceConnection,
            SourceQueryDescriptor sourceQueryDescriptor
        )
        {
            return new DataMarketConnectorDataReader(sourceConnection, sourceQueryDescriptor, helpers);
        }

        public SourceQueryDescriptor GetDefaultQueryDescriptor(
            TableInfo tableInfo,
            Garvovex.Connectors.Common.Metadata.SourceInfoMetadata sourceInfoMetadata,
            GetFieldMetadataParameters parameters
        )
        {
            return SourceQueryDescriptor.CreateSimpleDescriptor(string.Empty);
        }
    }
}
