/*
 * Lists the source driver's data types and how each one maps onto QVX field types. GetTypeMetadata
 * opens a connection through the injected factory and reads the ODBC "DataTypes" schema table. For
 * each row it builds a MetadataInfo whose custom properties hold four QVX mapping entries, looked
 * up by the connection's SetKey and the row's first column, followed by every schema column copied
 * by name. The connection is closed in a finally block and disposed by the using block, so it is
 * released even when reading the schema fails.
 */
using Garvovex.Connectors.SDK.Common.Contracts;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Services;
using GarvovexView.Qvx.QvxLibrary;
using System;
using System.Data;
using System.Data.Odbc;
using System.Collections.Generic;

namespace Garvovex.Connectors.Odbc.Services
{
    public class OdbcDataTypeMetadataService : ISourceDataTypeMetadataService
    {
        private readonly ISourceConnectionFactory sourceConnectionFactory;
        private readonly IConnectorMetadataService connectorMetadataService;

        public OdbcDataTypeMetadataService(ISourceConnectionFactory sourceConnectionFactory, IConnectorMetadataService connectorMetadataService)
        {
            this.sourceConnectionFactory = sourceConnectionFactory;
            this.connectorMetadataService = connectorMetadataService;
        }

        public IEnumerable<MetadataInfo> GetTypeMetadata(SDK.Common.Metadata.IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            var typeMetadataProperties = new List<MetadataInfo>();
            using (var sourceConnection = sourceConnectionFactory.Create(connectionProperties))
            {
                sourceConnection.Connect(engineCallContext);
                try
                {
                    var nativeConnection = sourceConnection.NativeConnection as OdbcConnection;
                    // The native connection must be an OdbcConnection; otherwise the as-cast
                    // yields null and this call throws NullReferenceException.
                    var datatypes = nativeConnection.GetSchema("DataTypes");
                    foreach (DataRow datatyperow in datatypes.Rows)
                    {
                        var typeMetadataProperty = new MetadataInfo();
                        var column = 0;
                        var columnName = datatyperow.ItemArray[0].ToString();
                        // A row with no mapping for this key and type name still gets all four QVX
                        // entries, each set to an empty string.
                        var typeMapping = connectorMetadataService.GetTypeMapping(sourceConnection.ConnectionProperties.SetKey, columnName);

                        typeMetadataProperty.CustomProperties.Add("QVX Configuration Name", typeMapping != null ? typeMapping.QvxTargetTypeConfigurationName : string.Empty);
                        typeMetadataProperty.CustomProperties.Add("QVX Field Type", typeMapping != null ? typeMapping.QvxTargetType.Type.ToString() : string.Empty);
                        typeMetadataProperty.CustomProperties.Add("QVX Attr Type", typeMapping != null ? typeMapping.QvxTargetType.AttrType.ToString() : string.Empty);
                        typeMetadataProperty.CustomProperties.Add("QVX Field Format", typeMapping != null ? typeMapping.QvxTargetType.FieldFormat : string.Empty);

                        foreach (DataColumn col in datatypes.Columns)
                        {
                            // column advances in step with the Columns enumeration, so each schema
                            // column name is paired with the value at the same position in the
                            // row.
                            typeMetadataProperty.CustomProperties.Add(col.ColumnName, datatyperow.ItemArray[column++]);
                        }

                        typeMetadataProperties.Add(typeMetadataProperty);
                    }
                }
                finally
                {
                    sourceConnection.Close();
                }
            }

            return typeMetadataProperties;
        }

    }
}
