using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Services;

namespace Garvovex.Connectors.SDK.Common.Commands
{
    /// <summary>
    /// The connection string comes as JSON ("{...}") or as "name=value;" pairs; the source id is
    /// the connection's "sourceType" value (null when it has none).
    /// </summary>
    public abstract class ConnectionCommandBase : IConnectorCommand
    {
        protected readonly IConnectionPropertiesFactory connectionPropertiesFactory;

        protected ConnectionCommandBase(IConnectionPropertiesFactory connectionPropertiesFactory)
        {
            this.connectionPropertiesFactory = connectionPropertiesFactory;
        }

        public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
        {
            var parameters = (CommandParametersBase)requestParameters;
            var properties = connectionPropertiesFactory.CreateFromConnectionString(parameters.ConnectionStringJson, parameters.UserId ?? commandContext.UserId, parameters.CredentialsConnectionString);
            return new ValueResponse(Execute(commandContext, parameters, properties.GetConnectionProperty("sourceType")?.Value, properties));
        }

        protected abstract object Execute(ICommandContext commandContext, CommandParametersBase parameters, string sourceId, ConnectionProperties connectionProperties);
    }

    /// <summary>getAuthenticateUrl: the URL the user signs in at, as the reply's value.</summary>
    public abstract class GetAuthenticateUrlCommandBase : ConnectionCommandBase
    {
        protected readonly ISourceMetadataService sourceMetadataService;
        protected readonly IConnectorMetadataService connectorMetadataService;

        protected GetAuthenticateUrlCommandBase(ISourceMetadataService sourceMetadataService, IConnectionPropertiesFactory connectionPropertiesFactory, IConnectorMetadataService connectorMetadataService)
            : base(connectionPropertiesFactory)
        {
            this.sourceMetadataService = sourceMetadataService;
            this.connectorMetadataService = connectorMetadataService;
        }

        public abstract string GetUrl(ICommandContext commandContext, string sourceId, ConnectionProperties connectionProperties);

        protected override object Execute(ICommandContext commandContext, CommandParametersBase parameters, string sourceId, ConnectionProperties connectionProperties)
        {
            return GetUrl(commandContext, sourceId, connectionProperties);
        }
    }

    /// <summary>getToken: user parameter 0 is the pin or code the sign-in gave; the reply's value is the connector's token JSON.</summary>
    public abstract class GetTokenCommandBase : ConnectionCommandBase
    {
        protected GetTokenCommandBase(IConnectionPropertiesFactory connectionPropertiesFactory) : base(connectionPropertiesFactory)
        {
        }

        public abstract string GetToken(ICommandContext commandContext, string sourceId, ConnectionProperties connectionProperties, string pinOrCode);

        protected override object Execute(ICommandContext commandContext, CommandParametersBase parameters, string sourceId, ConnectionProperties connectionProperties)
        {
            return GetToken(commandContext, sourceId, connectionProperties, parameters.GetUserParameter(0));
        }
    }

    /// <summary>getDirectoryInfo parameters: user parameter 0 the location, 1 the folder id (for sources that address folders by id).</summary>
    public class GetDirectoryInfoCommandParameters : CommandParametersBase
    {
        public GetDirectoryInfoCommandParameters(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
            : base(connectionString, userId, credentialsConnectionString, userParameters)
        {
            Location = GetUserParameter(0) ?? string.Empty;
            Id = GetUserParameter(1);
        }

        public bool IsConnectionStringJson
        {
            get { return ConnectionStringJson != null && ConnectionStringJson.TrimStart().StartsWith("{"); }
        }

        public string Location { get; private set; }
        public string Id { get; private set; }
    }

    public class GetDirectoryInfoCommandParametersFactory : ICommandParametersFactory
    {
        public ICommandRequestParameters Create(string connectionString, string userId, string credentialsConnectionString, string[] userParameters)
        {
            return new GetDirectoryInfoCommandParameters(connectionString, userId, credentialsConnectionString, userParameters);
        }
    }

    /// <summary>A folder of a file source: its location, and the folders and files in it.</summary>
    [DataContract]
    public class DirectoryInformation
    {
        [DataMember(Name = "location")]
        public string Location { get; set; }

        [DataMember(Name = "id", EmitDefaultValue = false)]
        public string Id { get; set; }

        /// <summary>Set when the source addresses folders by id: the client sends a folder's id back to list it.</summary>
        [DataMember(Name = "usesId")]
        public bool UsesId { get; set; }

        [DataMember(Name = "folders")]
        public List<FolderItemInfo> Folders { get; set; } = new List<FolderItemInfo>();

        [DataMember(Name = "files")]
        public List<NamedItem> Files { get; set; } = new List<NamedItem>();
    }

    /// <summary>One file of a file source: its id, name and size in bytes.</summary>
    [DataContract]
    public class FileInformation
    {
        public FileInformation(string id, string name, long size)
        {
            Id = id;
            Name = name;
            Size = size;
        }

        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "size")]
        public long Size { get; set; }
    }

    /// <summary>A file: its id (the name where the source has no ids) and the name shown.</summary>
    [DataContract]
    public class NamedItem
    {
        public NamedItem(string name) : this(name, name)
        {
        }

        public NamedItem(string id, string name)
        {
            Id = id;
            Name = name;
        }

        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "name")]
        public string Name { get; set; }
    }

    /// <summary>A folder: a file item with the location to list it by.</summary>
    [DataContract]
    public class FolderItemInfo : NamedItem
    {
        public FolderItemInfo(string name, string location) : this(name, name, location)
        {
        }

        public FolderItemInfo(string id, string name, string location) : base(id, name)
        {
            Location = location;
        }

        [DataMember(Name = "location")]
        public string Location { get; set; }
    }

    /// <summary>getDirectoryInfo: the folders and files at a location, as the reply's value.</summary>
    public abstract class GetDirectoryInfoCommandBase : IConnectorCommand
    {
        protected readonly IConnectionPropertiesFactory connectionPropertiesFactory;
        protected readonly ISourceConnectionFactory sourceConnectionFactory;

        protected GetDirectoryInfoCommandBase(IConnectionPropertiesFactory connectionPropertiesFactory, ISourceConnectionFactory sourceConnectionFactory)
        {
            this.connectionPropertiesFactory = connectionPropertiesFactory;
            this.sourceConnectionFactory = sourceConnectionFactory;
        }

        public abstract DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, GetDirectoryInfoCommandParameters requestParameters);

        public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
        {
            return new ValueResponse(GetDirectoryInfo(commandContext, (GetDirectoryInfoCommandParameters)requestParameters));
        }
    }

    public class GetAuthenticateUrlCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetTokenCommandParametersFactory : CommandParametersFactoryBase { }
}
