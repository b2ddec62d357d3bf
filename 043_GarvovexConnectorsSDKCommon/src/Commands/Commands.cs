using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Windows;
using GarvovexView.Qvx.QvxLibrary;
using Unity;

namespace Garvovex.Connectors.SDK.Common.Commands
{
    /// <summary>
    /// Commands that read the source catalog. User parameters by index: 0 database, 1 owner,
    /// 2 table (getTables/getTablesFromHierarchy take their custom parameters at 2), 3 the next
    /// command-specific value.
    /// </summary>
    public abstract class MetadataCommandBase : IConnectorCommand
    {
        protected readonly IConnectionPropertiesFactory connectionPropertiesFactory;
        protected readonly ISourceMetadataService metadataService;

        protected MetadataCommandBase(IConnectionPropertiesFactory connectionPropertiesFactory, ISourceMetadataService metadataService)
        {
            this.connectionPropertiesFactory = connectionPropertiesFactory;
            this.metadataService = metadataService;
        }

        public DataContractResponse Execute(ICommandContext commandContext, ICommandRequestParameters requestParameters)
        {
            // requestParameters must be a CommandParametersBase or a type derived from it; any
            // other ICommandRequestParameters throws InvalidCastException.
            var parameters = (CommandParametersBase)requestParameters;
            // The user id in the parameters wins. The context's user id is used only when the
            // parameters carry none.
            var properties = connectionPropertiesFactory.CreateFromConnectionString(parameters.ConnectionStringJson, parameters.UserId ?? commandContext.UserId, parameters.CredentialsConnectionString);
            return Execute(commandContext, parameters, properties);
        }

        protected abstract DataContractResponse Execute(ICommandContext commandContext, CommandParametersBase parameters, ConnectionProperties properties);

        protected GetFieldMetadataParameters FieldParameters(CommandParametersBase parameters)
        {
            // Container, owner and table are read from user parameters 0, 1 and 2.
            return new GetFieldMetadataParameters { ContainerName = parameters.GetUserParameter(0), OwnerName = parameters.GetUserParameter(1), TableName = parameters.GetUserParameter(2) };
        }

        protected TableInfo GetTableInfo(ConnectionProperties properties, GetFieldMetadataParameters fieldParameters, EngineCallContext engineCallContext)
        {
            // ToArray reads the fields once, so the source is queried a single time.
            var fields = metadataService.GetFields(properties, fieldParameters, engineCallContext).ToArray();
            // Null names are dropped and the order stays container then owner. For example, owner
            // "dbo" with no database gives ["dbo"].
            var qualifiers = new[] { fieldParameters.ContainerName, fieldParameters.OwnerName }.Where(q => q != null).ToArray();
            return new TableInfo(fieldParameters.TableName, null, fields, qualifiers);
        }
    }

    public class GetConnectionStringCommand : MetadataCommandBase
    {
        public GetConnectionStringCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, m) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            return new ValueResponse(properties.ToSourceConnectionString());
        }
    }

    public class GetConnectionInfoCommand<T> : MetadataCommandBase where T : ConnectionProperties
    {
        public GetConnectionInfoCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, m) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            // The cast throws if the factory built properties of a type other than T.
            return new ValueResponse((T)properties);
        }
    }

    [DataContract]
    public class TestConnectionResponse : DataContractResponse
    {
        [DataMember(Name = "message")]
        public string Message { get; set; }

        [DataMember(Name = "detailMessage", EmitDefaultValue = false)]
        public string DetailMessage { get; set; }
    }

    public class TestConnectionCommand : MetadataCommandBase
    {
        private readonly ITestConnectionService testConnectionService;

        public TestConnectionCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, ITestConnectionService testConnectionService) : base(f, m)
        {
            this.testConnectionService = testConnectionService;
        }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            // A failed test still returns a response: success false, with the service's message
            // and detail.
            var success = testConnectionService.Test(properties, out var message, out var detailMessage, c.EngineCallContext);
            return new TestConnectionResponse { Success = success, Message = message, DetailMessage = detailMessage };
        }
    }

    public class GetDatabasesCommand : MetadataCommandBase
    {
        public GetDatabasesCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, m) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            // Each container name is wrapped as a DatabaseInfo.
            return new ValueResponse(metadataService.GetContainerNames(properties, c.EngineCallContext).Select(n => new DatabaseInfo(n)).ToArray());
        }
    }

    public class GetOwnersCommand : MetadataCommandBase
    {
        public GetOwnersCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, m) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            var owners = metadataService.GetOwnerNames(properties, new GetOwnerMetadataParameters { ContainerName = p.GetUserParameter(0) }, c.EngineCallContext);
            // A null result from the service is returned as an empty array.
            return new ValueResponse((owners ?? new string[0]).ToArray());
        }
    }

    public class GetTablesCommand : MetadataCommandBase
    {
        public GetTablesCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, m) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            // Index 2 holds the custom parameters here, not a table name. Its absence gives an
            // empty dictionary.
            var parameters = new GetTableMetadataParameters { ContainerName = p.GetUserParameter(0), OwnerName = p.GetUserParameter(1), CustomParameters = p.GetCustomParameters(2) };
            return new ValueResponse(metadataService.GetTables(properties, parameters, c.EngineCallContext).ToArray());
        }
    }

    [DataContract]
    public class TableHierarchyResponse : DataContractResponse
    {
        [DataMember(Name = "qTables")]
        public HierarchicalTableInfo[] Tables { get; set; }

        [DataMember(Name = "completeHierarchyLoad")]
        public bool CompleteHierarchyLoad { get; set; }
    }

    public class GetTablesFromHierarchyCommand : MetadataCommandBase
    {
        public GetTablesFromHierarchyCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, m) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            var parameters = new GetTableMetadataParameters { ContainerName = p.GetUserParameter(0), OwnerName = p.GetUserParameter(1), CustomParameters = p.GetCustomParameters(2) };
            // complete is set through the out argument of the dynamic call below.
            bool complete;
            IEnumerable<HierarchicalTableInfo> hierarchy;
            try
            {
                // Only sources with a tree of tables have GetTableHierarchy (not on ISourceMetadataService).
                hierarchy = ((dynamic)metadataService).GetTableHierarchy((IConnectionProperties)properties, parameters, out complete);
            }
            catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
            {
                // A service without a matching GetTableHierarchy fails to bind at run time. That
                // failure becomes a message the user sees, with a title.
                throw new UserNotificationException("The connector has no table hierarchy.") { Title = "Unsupported command" };
            }
            // The hierarchy is turned into an array before it goes into the response.
            var tables = hierarchy.ToArray();
            return new TableHierarchyResponse { Success = true, Tables = tables, CompleteHierarchyLoad = complete };
        }
    }

    public class GetFieldsCommand : MetadataCommandBase
    {
        public GetFieldsCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, m) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            return new ValueResponse(metadataService.GetFields(properties, FieldParameters(p), c.EngineCallContext).ToArray());
        }
    }

    /// <summary>User parameter 3 is the row count (default 10).</summary>
    public class GetPreviewCommand : MetadataCommandBase
    {
        private readonly IConnectorSourceDataReaderFactory readerFactory;
        private readonly ISourceConnectionFactory sourceConnectionFactory;

        public GetPreviewCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IConnectorSourceDataReaderFactory readerFactory, ISourceConnectionFactory sourceConnectionFactory) : base(f, m)
        {
            this.readerFactory = readerFactory;
            this.sourceConnectionFactory = sourceConnectionFactory;
        }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            var fieldParameters = FieldParameters(p);
            var tableInfo = GetTableInfo(properties, fieldParameters, c.EngineCallContext);
            // The default query covers the table's fields as the source reported them.
            var descriptor = readerFactory.GetDefaultQueryDescriptor(c, tableInfo, metadataService.GetSourceInfoMetadata(properties, c.EngineCallContext), fieldParameters);
            var reader = readerFactory.Create(sourceConnectionFactory.Create(properties), descriptor);
            // A missing or unparsable value gives 10. Parsed values are passed on unchecked, so
            // "0" or "-5" reach PreviewData.
            int rowCount = int.TryParse(p.GetUserParameter(3), out var n) ? n : 10;
            return new ValueResponse(reader.PreviewData(rowCount, c.EngineCallContext));
        }
    }

    /// <summary>User parameter 3 is a JSON array of the field names to select (all when absent).</summary>
    public class GetSelectScriptCommand : MetadataCommandBase
    {
        private readonly IQueryBuilderService queryBuilder;

        public GetSelectScriptCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IQueryBuilderService queryBuilder) : base(f, m)
        {
            this.queryBuilder = queryBuilder;
        }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            return new ValueResponse(BuildSelect(c, p, properties));
        }

        protected string BuildSelect(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            var fieldParameters = FieldParameters(p);
            // No parameter means null names, and null selects all fields.
            var names = p.GetUserParameter(3) == null ? null : JsonUtils.ParseJson<string[]>(p.GetUserParameter(3));
            var table = GetTableInfo(properties, fieldParameters, c.EngineCallContext);
            return queryBuilder.BuildSelectStatement(table, names, metadataService.GetSourceInfoMetadata(properties, c.EngineCallContext));
        }
    }

    /// <summary>The load script lines for a table: its label and the SQL SELECT.</summary>
    public class GetGeneratedScriptCommand : GetSelectScriptCommand
    {
        public GetGeneratedScriptCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IQueryBuilderService q) : base(f, m, q) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            // For example, table "Orders" with select "SELECT a FROM Orders" gives "[Orders]:\nSQL
            // SELECT a FROM Orders;". A null table name gives "[]:".
            return new ValueResponse("[" + p.GetUserParameter(2) + "]:\nSQL " + BuildSelect(c, p, properties) + ";");
        }

        /// <summary>The command as it stands, for connectors that generate nothing of their own.</summary>
        public class DummyGetGeneratedScriptCommand : GetGeneratedScriptCommand
        {
            /// <summary>
            /// Adds nothing to GetGeneratedScriptCommand.
            /// </summary>
            public DummyGetGeneratedScriptCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IQueryBuilderService q) : base(f, m, q) { }
        }
    }

    [DataContract]
    public class SelectInfoResponse : DataContractResponse
    {
        [DataMember(Name = "tableName")]
        public string TableName { get; set; }

        [DataMember(Name = "query")]
        public string Query { get; set; }

        [DataMember(Name = "fields")]
        public FieldInfo[] Fields { get; set; }
    }

    /// <summary>Parses the select script in user parameter 0 the way a load would.</summary>
    public class GetSelectInfoCommand : MetadataCommandBase
    {
        private readonly IQueryParserService queryParser;
        private readonly ISourceConnectionFactory sourceConnectionFactory;

        public GetSelectInfoCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IQueryParserService queryParser, ISourceConnectionFactory sourceConnectionFactory) : base(f, m)
        {
            this.queryParser = queryParser;
            this.sourceConnectionFactory = sourceConnectionFactory;
        }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            // A null script is parsed as an empty one.
            var descriptor = queryParser.Parse(sourceConnectionFactory.Create(properties), p.GetUserParameter(0) ?? string.Empty, c.EngineCallContext, null);
            return new SelectInfoResponse { Success = true, TableName = descriptor.TableName, Query = descriptor.SourceQueryText, Fields = descriptor.Fields };
        }
    }

    [DataContract]
    public class ExecuteCommandResponse : DataContractResponse
    {
        [DataMember(Name = "updates")]
        public List<PropertyUpdateInfo> Updates { get; set; }

        [DataMember(Name = "notification", EmitDefaultValue = false)]
        public UserNotificationInfo Notification { get; set; }
    }

    /// <summary>A command served by an editor controller, resolved by its registered name from whichever container was handed in.</summary>
    public abstract class EditorCommandBase : MetadataCommandBase
    {
        /// <summary>
        /// The resolver is fixed by whichever constructor ran, so the rest of the class does not
        /// depend on the container type.
        /// </summary>
        private readonly System.Func<string, IEditorController> resolveController;

        /// <summary>
        /// With two constructors, this attribute makes Unity pick the Unity one.
        /// </summary>
        [InjectionConstructor]
        protected EditorCommandBase(IConnectionPropertiesFactory f, ISourceMetadataService m, IUnityContainer container) : base(f, m)
        {
            resolveController = name => container.Resolve<IEditorController>(name);
        }

        protected EditorCommandBase(IConnectionPropertiesFactory f, ISourceMetadataService m, Autofac.IContainer container) : base(f, m)
        {
            // Resolves the controller keyed by its registered name; an unregistered name throws
            // from Autofac.
            resolveController = name => Autofac.ResolutionExtensions.ResolveKeyed<IEditorController>(container, name);
        }

        protected IEditorController ResolveController(string name)
        {
            // Without a name, the connection editor's controller is used.
            return resolveController(name ?? "ConnectionEditorController");
        }
    }

    /// <summary>
    /// Runs an editor controller command: user parameters 0 the command id, 1 the controller's
    /// registered name, 2 the select script (for the select editor).
    /// </summary>
    public class ExecuteCommandCommand : EditorCommandBase
    {
        [InjectionConstructor]
        public ExecuteCommandCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IUnityContainer container) : base(f, m, container) { }

        public ExecuteCommandCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, Autofac.IContainer container) : base(f, m, container) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            var controller = ResolveController(p.GetUserParameter(1));
            // Whether a select script is present decides which parameter type the controller
            // receives.
            IExecuteCommandParameters commandParameters = p.GetUserParameter(2) == null
                ? new ExecuteCommandParameters(properties)
                : new Windows.Select.SelectDialogCommandParameters(properties, p.GetUserParameter(2));
            var updates = controller.ExecuteCommand(p.GetUserParameter(0), commandParameters, out var notification);
            // Success is false whenever the controller returns a notification. The updates are
            // still sent with it.
            return new ExecuteCommandResponse
            {
                Success = notification == null,
                Updates = updates,
                Notification = notification == null ? null : new UserNotificationInfo(notification.Title, notification.Message),
            };
        }
    }

    /// <summary>
    /// Evaluates a change in the connection dialog: user parameter 0 the name of the property to
    /// evaluate, 1 the name of the property that changed. The controller sees the models of all the
    /// connection's properties; the reply holds its update and the connection string after it.
    /// </summary>
    public class EvaluatePropertyChangeCommand : EditorCommandBase
    {
        private readonly IPropertiesEditingAdapter editingAdapter;

        [InjectionConstructor]
        public EvaluatePropertyChangeCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IUnityContainer container, IPropertiesEditingAdapter editingAdapter) : base(f, m, container)
        {
            this.editingAdapter = editingAdapter;
        }

        public EvaluatePropertyChangeCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, Autofac.IContainer container, IPropertiesEditingAdapter editingAdapter) : base(f, m, container)
        {
            this.editingAdapter = editingAdapter;
        }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            var models = editingAdapter.CreateModels(properties);
            // Only a DefaultEditorController is given the models beforehand; another controller
            // sees just the two passed below.
            var controller = ResolveController(null);
            (controller as DefaultEditorController)?.SetPropertyModels(models);
            // A name that matches no model passes null for that argument.
            var update = controller.EvaluatePropertyChange(models.FirstOrDefault(m => m.Name == p.GetUserParameter(0)), models.FirstOrDefault(m => m.Name == p.GetUserParameter(1)));
            // The models are applied back after the evaluation, so the connection string returned
            // includes the controller's changes.
            editingAdapter.ApplyModels(models, properties);
            return new EvaluatePropertyChangeResponse { Success = true, Update = update, ConnectionString = properties.ToSourceConnectionString() };
        }
    }

    [DataContract]
    public class EvaluatePropertyChangeResponse : DataContractResponse
    {
        [DataMember(Name = "update", EmitDefaultValue = false)]
        public PropertyUpdateInfo Update { get; set; }

        [DataMember(Name = "connectionString")]
        public string ConnectionString { get; set; }
    }

    /// <summary>The script that loads the query in user parameter 0, with the LOAD statement the connector writes for it.</summary>
    public class GetRawScriptCommand : MetadataCommandBase
    {
        private readonly IQueryBuilderService queryBuilder;

        public GetRawScriptCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IQueryBuilderService queryBuilder) : base(f, m)
        {
            this.queryBuilder = queryBuilder;
        }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            var sourceInfo = metadataService.GetSourceInfoMetadata(properties, c.EngineCallContext);
            // Passes an empty selection list, and a null query becomes the empty string.
            return new ValueResponse(queryBuilder.BuildWithGeneratedLoad(properties, sourceInfo, new GenerateScriptSelectionInfo[0], p.GetUserParameter(0) ?? string.Empty, null, false));
        }
    }

    [DataContract]
    public class ExecuteSqlResponse : DataContractResponse
    {
        [DataMember(Name = "fields")]
        public FieldInfo[] Fields { get; set; }

        [DataMember(Name = "rows")]
        public List<object[]> Rows { get; set; }
    }

    /// <summary>Runs user parameter 0 as a query and returns at most user parameter 1 rows (default 100).</summary>
    public class ExecuteSqlCommand : MetadataCommandBase
    {
        private readonly IQueryParserService queryParser;
        private readonly ISourceConnectionFactory sourceConnectionFactory;
        private readonly IConnectorSourceDataReaderFactory readerFactory;

        public ExecuteSqlCommand(IConnectionPropertiesFactory f, ISourceMetadataService m, IQueryParserService queryParser, ISourceConnectionFactory sourceConnectionFactory, IConnectorSourceDataReaderFactory readerFactory) : base(f, m)
        {
            this.queryParser = queryParser;
            this.sourceConnectionFactory = sourceConnectionFactory;
            this.readerFactory = readerFactory;
        }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            // A missing or unparsable value gives 100. A value of 0 or below returns no rows.
            int max = int.TryParse(p.GetUserParameter(1), out var n) ? n : 100;
            var connection = sourceConnectionFactory.Create(properties);
            var descriptor = queryParser.Parse(connection, p.GetUserParameter(0) ?? string.Empty, c.EngineCallContext, null);
            // The reader fills rows while this command consumes them.
            var table = SourceDataPump.Start(readerFactory.Create(connection, descriptor), descriptor, c.EngineCallContext, out var rows, out var readTask);
            // GetConsumingEnumerable blocks until a row arrives or adding completes. Take stops
            // after max rows, and the rest are not read here.
            var result = rows.GetConsumingEnumerable().Take(max).ToList();
            return new ExecuteSqlResponse { Success = true, Fields = table.Fields, Rows = result };
        }
    }

    /// <summary>
    /// What the connector can do for the connection (e.g. row counts), from a metadata service that
    /// is also an IConnectorCapabilitiesInfo; none for one that is not.
    /// </summary>
    public class GetConnectorCapabilitiesCommand : MetadataCommandBase
    {
        public GetConnectorCapabilitiesCommand(IConnectionPropertiesFactory f, ISourceMetadataService m) : base(f, m) { }

        protected override DataContractResponse Execute(ICommandContext c, CommandParametersBase p, ConnectionProperties properties)
        {
            // Only a service that implements IConnectorCapabilitiesInfo reports capabilities.
            // Otherwise, or when it returns null, default capabilities are sent.
            var capabilitiesInfo = metadataService as IConnectorCapabilitiesInfo;
            return new ValueResponse(capabilitiesInfo?.GetCapabilities(properties) ?? new ConnectorCapabilities());
        }
    }

    /// <summary>
    /// Each command has its own factory type, and all of them pass the parameters on unchanged.
    /// Create is virtual, so one of them can be overridden without touching the others.
    /// </summary>
    public class GetConnectionStringCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetConnectionInfoCommandParametersFactory : CommandParametersFactoryBase { }
    public class TestConnectionCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetDatabasesCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetOwnersCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetTablesCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetTablesFromHierarchyCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetFieldsCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetPreviewCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetSelectScriptCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetSelectInfoCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetGeneratedScriptCommandParametersFactory : CommandParametersFactoryBase { }
    public class ExecuteCommandCommandParametersFactory : CommandParametersFactoryBase { }
    public class EvaluatePropertyChangeCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetRawScriptCommandParametersFactory : CommandParametersFactoryBase { }
    public class ExecuteSqlCommandParametersFactory : CommandParametersFactoryBase { }
    public class GetConnectorCapabilitiesCommandParametersFactory : CommandParametersFactoryBase { }
}
