/*
 * Builds data readers for a source connection, plus a default query descriptor that selects every
 * column of one table. Create hands the connection and descriptor straight to
 * SFDCConnectorDataReader. GetDefaultQueryDescriptor takes the table name from the parameters but
 * the field list from tableInfo, so the two must describe the same table.
 */
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Source;

namespace Garvovex.Connectors.SFDC
{
    public class SFDCConnectionDataReaderFactory : IConnectorSourceDataReaderFactory
    {
        public IConnectorSourceDataReader Create(ISourceConnection sourceConnection, SourceQueryDescriptor sourceQueryDescriptor)
        {
            return new SFDCConnectorDataReader(sourceConnection, sourceQueryDescriptor);
        }

        public SourceQueryDescriptor GetDefaultQueryDescriptor(TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, GetFieldMetadataParameters parameters)
        {
            var descriptor = SourceQueryDescriptor.CreateSimpleDescriptor($"SELECT * FROM {parameters.TableName}");

            descriptor.Fields = tableInfo.Fields;

            return descriptor;
        }
    }
}
