/*
 * Supplies the Essbase data reader and a default single-table query built from a table's metadata.
 * Create wraps the connection and query descriptor in an EssbaseConnectorDataReader, and
 * GetDefaultQueryDescriptor writes the SELECT text that reader later sends as its query.
 */
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;

namespace Garvovex.Connectors.Essbase
{
    public class EssbaseConnectionDataReaderFactory : IConnectorSourceDataReaderFactory
    {
        public IConnectorSourceDataReader Create(ISourceConnection sourceConnection, SourceQueryDescriptor sourceQueryDescriptor, System.Collections.Generic.IEnumerable<Property> selectProperties = null)
        {
            return new EssbaseConnectorDataReader(sourceConnection, sourceQueryDescriptor);
        }

        public SourceQueryDescriptor GetDefaultQueryDescriptor(SDK.Common.Commands.ICommandContext commandContext, TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, GetFieldMetadataParameters parameters)
        {
            string query = "SELECT ";
            // Joins field names in array order, with a comma and space only between them, so
            // fields A and B of table T give SELECT A, B FROM T. With no fields the list is empty
            // and the text becomes SELECT  FROM T.
            for (int j = 0; j < tableInfo.Fields.Length; j++)
            {
                query += tableInfo.Fields[j].Name;
                if (j < tableInfo.Fields.Length - 1)
                {
                    query += ", ";
                }
            }

            query += " FROM " + tableInfo.TableName;

            return SourceQueryDescriptor.CreateSingleTableDescriptor(query, tableInfo.TableName, tableInfo.Fields, tableInfo.TableQualifiers, null, false);
        }
    }
}
