using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Services;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common.JSON.Commands
{
    // The commands that read the source catalog, as the new SDK runs them over this SDK's services
    // (user parameters by index: 0 database, 1 owner, 2 table).

    public class GetConnectionStringCommand : Sdk.Commands.GetConnectionStringCommand
    {
        /// <summary>
        /// The factory is passed as is, since it extends the new SDK's interface. The metadata
        /// service needs an adapter.
        /// </summary>
        public GetConnectionStringCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, new SourceMetadataServiceAdapter(m)) { }
    }

    /// <summary>
    /// T must be this SDK's ConnectionProperties or derived from it.
    /// </summary>
    public class GetConnectionInfoCommand<T> : Sdk.Commands.GetConnectionInfoCommand<T> where T : ConnectionProperties
    {
        public GetConnectionInfoCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, new SourceMetadataServiceAdapter(m)) { }
    }

    public class TestConnectionCommand : Sdk.Commands.TestConnectionCommand
    {
        /// <summary>
        /// The test connection service is passed through unwrapped.
        /// </summary>
        public TestConnectionCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, ITestConnectionService testConnectionService) : base(f, new SourceMetadataServiceAdapter(m), testConnectionService) { }
    }

    public class GetDatabasesCommand : Sdk.Commands.GetDatabasesCommand
    {
        public GetDatabasesCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, new SourceMetadataServiceAdapter(m)) { }
    }

    public class GetOwnersCommand : Sdk.Commands.GetOwnersCommand
    {
        public GetOwnersCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, new SourceMetadataServiceAdapter(m)) { }
    }

    public class GetTablesCommand : Sdk.Commands.GetTablesCommand
    {
        public GetTablesCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, new SourceMetadataServiceAdapter(m)) { }
    }

    public class GetFieldsCommand : Sdk.Commands.GetFieldsCommand
    {
        public GetFieldsCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, new SourceMetadataServiceAdapter(m)) { }
    }

    /// <summary>User parameter 3 is the row count (default 10).</summary>
    public class GetPreviewCommand : Sdk.Commands.GetPreviewCommand
    {
        /// <summary>
        /// The reader factory needs an adapter. The connection factory does not, since
        /// ISourceConnectionFactory extends the new SDK's.
        /// </summary>
        public GetPreviewCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IConnectorSourceDataReaderFactory readerFactory, ISourceConnectionFactory sourceConnectionFactory)
            : base(f, new SourceMetadataServiceAdapter(m), new DataReaderFactoryAdapter(readerFactory), sourceConnectionFactory) { }
    }
}
