/*
 * Answers the ISourceMetadataService requests by delegating to DataMarketMetadataUtils, which
 * returns fixed lists whatever it is passed. Each call still turns the connection properties into
 * a source connection string first, so the properties must be DataMarketConnectionProperties or
 * the call throws. GetItemsByProperty reuses the container and owner lookups to serve the database
 * and owner property lists as name-value pairs.
 */
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.DataMarket.DataContracts;

namespace Garvovex.Connectors.DataMarket.Services
{
    public class DataMarketMetadataService : ISourceMetadataService
    {
        public DataMarketMetadataService()
        {
        }

        public System.Collections.Generic.IEnumerable<string> GetContainerNames(
            IConnectionProperties connectionProperties
        )
        {
            return
                DataMarketMetadataUtils.GetDatabases(
                    GetDataMarketConnectionString(connectionProperties),
                    null
                );
        }

        public System.Collections.Generic.IEnumerable<string> GetOwnerNames
        (
            IConnectionProperties connectionProperties,
            GetOwnerMetadataParameters parameters
        )
        {
            // Without a container name this returns null rather than an empty list, so direct
            // callers must handle null.
            if (parameters.ContainerName == null)
            {
                return null;
            }
            return DataMarketMetadataUtils.GetOwners(
                GetDataMarketConnectionString(connectionProperties),
                null,
                parameters.ContainerName);
        }

        public System.Collections.Generic.IEnumerable<TableInfo> GetTables
        (
            IConnectionProperties connectionProperties,
            GetTableMetadataParameters parameters
        )
        {
            // Container and owner names are passed through unchecked, and the utilities return
            // Table1 for any of them.
            return
                DataMarketMetadataUtils.GetTables(
                    GetDataMarketConnectionString(connectionProperties),
                    null,
                    parameters.ContainerName,
                    parameters.OwnerName);
        }

        public System.Collections.Generic.IEnumerable<FieldInfo> GetFields
        (
            IConnectionProperties connectionProperties,
            GetFieldMetadataParameters parameters
        )
        {
            // The table name has no effect on the result, so every table reports Field1 and
            // Field2.
            return
                DataMarketMetadataUtils.GetFields(
                    GetDataMarketConnectionString(connectionProperties),
                    null,
                    parameters.ContainerName,
                    parameters.OwnerName,
                    parameters.TableName);
        }

        public System.Collections.Generic.IEnumerable<NameValuePair> GetItemsByProperty
        (
            IConnectionProperties connectionProperties,
            CustomParametersDictionary parameters,
            string propertyName
        )
        {
            // Property names are matched exactly and case-sensitively. "database" yields no pairs
            // because GetContainerNames is empty, "owner" takes its container name from the custom
            // parameters, and any other name gets a new empty list.
            if (propertyName == "database")
            {
                return GetContainerNames(connectionProperties).
                    Select((name) => new NameValuePair(name));
            }
            else if (propertyName == "owner")
            {
                // GetOwnerNames can return null here, which is treated as no owners.
                return (GetOwnerNames(connectionProperties, GetOwnerMetadataParameters.Create(parameters)) ?? Enumerable.Empty<string>()).
                    Select((name) => new NameValuePair(name));
            }
            return new List<NameValuePair>();
        }

        private string GetDataMarketConnectionString
        (IConnectionProperties connectionProperties)
        {
            // This is an as-cast: any other properties type gives null, and the
            // ToSourceConnectionString call then throws NullReferenceException.
            DataMarketConnectionProperties oracleConnectionProperties =
                connectionProperties as
                DataMarketConnectionProperties;

            return oracleConnectionProperties.ToSourceConnectionString();
        }

        public System.Collections.Generic.IEnumerable<HierarchicalTableInfo>
       GetTableHierarchy(
           IConnectionProperties connectionProperties,
           GetTableMetadataParameters parameters,
           out bool completeHierarchyLoad)
        {
            throw new System.NotImplementedException();
        }

        public Garvovex.Connectors.Common.Metadata.SourceInfoMetadata
       GetSourceInfoMetadata(IConnectionProperties connectionProperties)
        {
            // Builds a new default SourceInfoMetadata on each call, independent of the connection
            // properties.
            return new Garvovex.Connectors.Common.Metadata.SourceInfoMetadata();
        }
    }
}
