/*
 * Answers a request for the database list of an ODBC connection, returned under the "databases"
 * data member. The parameters factory wraps the connection string, user id and credentials string,
 * and Execute rebuilds connection properties from them. Execute then checks the connector's select
 * prerequisite and lists source containers as databases, marking one as default. A "gbq"
 * connection whose SQLDialect property is "0" is rejected with an exception. Any other
 * prerequisite gets a successful empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class CustomGetDatabasesCommandParametersFactory : ICommandParametersFactory
    {
        /// <summary>
        /// The user parameters are not passed on; only the three connection values reach the
        /// parameters object.
        /// </summary>
        public ICommandRequestParameters Create(string connectionString, string userId,
            string credentialsConnectionString,
            string[] userParameters)
        {
            return new CustomGetDatabasesCommandParameters(connectionString, userId, credentialsConnectionString);
        }
    }
    [DataContract]
    public class CustomGetDatabasesCommandParameters : CommandParametersBase
    {
        public CustomGetDatabasesCommandParameters(string connectionString, string userId,
            string credentialsConnectionString) : base(connectionString, userId, credentialsConnectionString)
        {
        }
    }
    public class CustomGetDatabasesCommand : IConnectorCommand
    {
        private readonly ISourceMetadataService _metadataService;
        private readonly IConnectionPropertiesFactory _connectionPropertiesFactory;
        private readonly IConnectorMetadataService _connectorMetadataService;

        public CustomGetDatabasesCommand(ISourceMetadataService metadataService,
            IConnectionPropertiesFactory connectionPropertiesFactory, IConnectorMetadataService connectorMetadataService)
            
        {
            _metadataService = metadataService;
            _connectionPropertiesFactory = connectionPropertiesFactory;
            _connectorMetadataService = connectorMetadataService;
        }

        public DataContractResponse Execute(ICommandContext commandContext,
            ICommandRequestParameters requestParameters)
        {
            // Execute expects the parameters built by the factory above, since every later step
            // reads from this cast result.
            var request = requestParameters as CustomGetDatabasesCommandParameters;

            var properties = _connectionPropertiesFactory.CreateFromConnectionString(
                request.ConnectionStringJson,
                request.UserId, request.CredentialsConnectionString);

            // The SQLDialect lookup runs only when SetKey is "gbq" because of short-circuit
            // evaluation, and First throws if that set has no SQLDialect property.
            var gbqMode = (properties.SetKey == "gbq" && properties.PropertiesList.First(p => p.Name == "SQLDialect").Value == "0");

            if (gbqMode)
            {
                throw new Exception(LocalizableResources.GBQ_Unsupported_Mode_Message);
            }

            // The prerequisite comes back through the out argument; the service's return value is
            // not used.
            _connectorMetadataService.GetRequiredSelectProperties(properties.SetKey, out var requiredSelectPrerequisite);

            // Only connectors that need a catalog or an owner before a select get real container
            // names.
            if (requiredSelectPrerequisite == SelectPrerequisiteType.Catalog ||
                requiredSelectPrerequisite == SelectPrerequisiteType.Owner)
            {
                if (!gbqMode)
                {
                    var databases =
                        _metadataService
                            .GetContainerNames(properties, commandContext.EngineCallContext)
                            .Select(containerName => new DatabaseInfo(containerName))
                            .ToList();

                    var databaseProperty = properties.GetConnectionPropertyByMetadataTag("database");
                    if (databaseProperty != null && !String.IsNullOrWhiteSpace(databaseProperty.Value))
                    {
                        // The match is an exact, case-sensitive string comparison, and only the
                        // first matching entry is marked, so a configured name missing from the
                        // list leaves no default.
                        var defaultDatabase = databases.FirstOrDefault(db => db.Name == databaseProperty.Value);
                        if (defaultDatabase != null)
                        {
                            defaultDatabase.IsDefault = true;
                        }
                    }

                    return new Response(databases);
                }
            }

            // An unsupported prerequisite still yields Success with an empty array rather than an
            // error.
            return new Response(new DatabaseInfo[] {});
        }

        [DataContract]
        private class Response : DataContractResponse
        {
            public Response(IEnumerable<DatabaseInfo> databases)
            {
                // The sequence is copied into an array so that the data member serializes as a
                // fixed list.
                Databases = databases.ToArray();
                Success = true;
            }

            [DataMember(Name = "databases")]
            public DatabaseInfo[] Databases { get; set; }
        }
    }
}
