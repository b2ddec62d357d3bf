/*
 * Supplies the reader side of the Salesforce connector. Create wraps the given connection and
 * query descriptor in an SFDCConnectorDataReader. GetDefaultQueryDescriptor builds a single-table
 * descriptor that selects every column.
 */
using System.Collections.Generic;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;

namespace Garvovex.Connectors.SFDC
{
    public class SfdcConnectionDataReaderFactory  : IConnectorSourceDataReaderFactory
    {
        public IConnectorSourceDataReader Create(ISourceConnection sourceConnection, SourceQueryDescriptor sourceQueryDescriptor, IEnumerable<Property> selectProperties = null)
        {
            return new SFDCConnectorDataReader(sourceConnection, sourceQueryDescriptor);
        }

        public SourceQueryDescriptor GetDefaultQueryDescriptor(ICommandContext commandContext, TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, GetFieldMetadataParameters parameters)
        {
            // The table name from parameters is both the FROM target and the descriptor's table,
            // inserted as given. For example, "Account" yields "SELECT * FROM Account", paired
            // with tableInfo's fields.
            return SourceQueryDescriptor.CreateSingleTableDescriptor(string.Format("SELECT * FROM {0}", parameters.TableName), parameters.TableName, tableInfo.Fields);
        }
    }

}
