/*
 * Builds ODBC data readers and default query descriptors from services injected into the
 * constructor. Each new factory also loads the reader's shared default configuration through a
 * static call, before any reader can be created. Create hands the connection and query descriptor,
 * along with the metadata, file manager and connection cache services, to a new reader.
 * GetDefaultQueryDescriptor has the query builder produce a script and wraps it as an ODBC query
 * descriptor.
 */
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.Odbc.Services.ConnectionCacheService;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using System.Collections.Generic;

namespace Garvovex.Connectors.Odbc
{    
    public class OdbcConnectionDataReaderFactory : IConnectorSourceDataReaderFactory
    {
        private readonly IConnectorMetadataService _connectorMetadataService;
        private readonly IQueryBuilderService _queryBuilderService;
        private readonly IFileManager _fileManager;
        private readonly IConnectionCacheService _connectionCacheService;

        public OdbcConnectionDataReaderFactory(IConnectorMetadataService connectorMetadataService, 
            IQueryBuilderService queryBuilderService, 
            IFileManager fileManager,
            IConnectionCacheService connectionCacheService)
        {
            _connectorMetadataService = connectorMetadataService;
            _queryBuilderService = queryBuilderService;
            _fileManager = fileManager;
            _connectionCacheService = connectionCacheService;

            // This static load runs on every construction, so the reader configuration is in place
            // before the first Create call on this factory.
            OdbcConnectorDataReader.LoadDefaultConfig();
        }

        public IConnectorSourceDataReader Create(ISourceConnection sourceConnection,
                                                 SourceQueryDescriptor sourceQueryDescriptor,
                                                 IEnumerable<Property> selectProperties = null)
        {
            // Each call returns a fresh reader; the query builder service is not passed to it.
            return new OdbcConnectorDataReader(sourceConnection, 
                sourceQueryDescriptor,
                _connectorMetadataService, 
                _fileManager,
                _connectionCacheService);
        }

        public SourceQueryDescriptor GetDefaultQueryDescriptor(ICommandContext commandContext, 
            TableInfo tableInfo, 
            SourceInfoMetadata sourceInfoMetadata, 
            GetFieldMetadataParameters parameters)
        {
            // The script comes from the table info, source metadata and field parameters, and is
            // then wrapped into a descriptor.
            return OdbcSourceQueryDescriptor.Create(_queryBuilderService.BuildQueryDescriptorScript(sourceInfoMetadata, tableInfo, parameters));
        }
    }
}
