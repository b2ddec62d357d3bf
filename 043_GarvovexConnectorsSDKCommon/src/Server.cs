using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Linq;
using System.Threading.Tasks;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator;
using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator.Events;
using Garvovex.Connectors.SDK.Common.Windows;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SDK.Common
{
    /// <summary>
    /// The connector side of the engine connection. Commands come on the command pipe: QvxConnect
    /// (parameter 0 the connection string), QvxExecute (0 the query, 1 the data pipe the rows go
    /// to as a QVX table), QvxGetExecuteError, QvxDisconnect, QvxTerminate, QvxGenericCommand
    /// (0 a JSON request, answered in output value 0) and the two edit commands.
    /// </summary>
    public class Server
    {
        private readonly IJsonRequestHandler jsonRequestHandler;
        private readonly IEditRequestHandler editRequestHandler;
        private readonly IConnectionPropertiesFactory connectionPropertiesFactory;
        private readonly ISourceConnectionFactory sourceConnectionFactory;
        private readonly IQueryParserService queryParserService;
        private readonly IConnectorSourceDataReaderFactory dataReaderFactory;
        private readonly IEventAggregator eventAggregator;
        private readonly IConnectorMetadataService connectorMetadataService;

        private ISourceConnection sourceConnection;
        private Task executeTask;
        private Exception executeError;

        /// <summary>Each request is first published on the event aggregator; a subscriber may answer it.</summary>
        public Server(IJsonRequestHandler jsonRequestHandler, IEditRequestHandler editRequestHandler, IConnectionPropertiesFactory connectionPropertiesFactory,
            ISourceConnectionFactory sourceConnectionFactory, IQueryParserService queryParserService, IConnectorSourceDataReaderFactory dataReaderFactory, IEventAggregator eventAggregator)
            : this(jsonRequestHandler, editRequestHandler, connectionPropertiesFactory, sourceConnectionFactory, queryParserService, dataReaderFactory)
        {
            this.eventAggregator = eventAggregator;
        }

        /// <summary>With the connector's metadata, a load's field headers come from its type mappings where it declares one.</summary>
        public Server(IJsonRequestHandler jsonRequestHandler, IEditRequestHandler editRequestHandler, IConnectionPropertiesFactory connectionPropertiesFactory,
            ISourceConnectionFactory sourceConnectionFactory, IQueryParserService queryParserService, IConnectorSourceDataReaderFactory dataReaderFactory, IConnectorMetadataService connectorMetadataService, IEventAggregator eventAggregator = null)
            : this(jsonRequestHandler, editRequestHandler, connectionPropertiesFactory, sourceConnectionFactory, queryParserService, dataReaderFactory, eventAggregator)
        {
            this.connectorMetadataService = connectorMetadataService;
        }

        [Unity.InjectionConstructor]
        public Server(IJsonRequestHandler jsonRequestHandler, IEditRequestHandler editRequestHandler, IConnectionPropertiesFactory connectionPropertiesFactory,
            ISourceConnectionFactory sourceConnectionFactory, IQueryParserService queryParserService, IConnectorSourceDataReaderFactory dataReaderFactory)
        {
            this.jsonRequestHandler = jsonRequestHandler;
            this.editRequestHandler = editRequestHandler;
            this.connectionPropertiesFactory = connectionPropertiesFactory;
            this.sourceConnectionFactory = sourceConnectionFactory;
            this.queryParserService = queryParserService;
            this.dataReaderFactory = dataReaderFactory;
        }

        /// <summary>
        /// Arguments of the form name=value go into the parameters. With a pipe name (a plain
        /// argument) the mode is Child, else CommandLine.
        /// </summary>
        public static ExecutionMode GetExecutionInfo(string[] args, out Dictionary<string, string> parameters)
        {
            parameters = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var arg in args ?? new string[0])
            {
                int equals = arg.IndexOf('=');
                if (equals > 0) parameters[arg.Substring(0, equals).TrimStart('-', '/')] = arg.Substring(equals + 1);
            }
            return GetPipeName(args) != null ? ExecutionMode.Child : ExecutionMode.CommandLine;
        }

        /// <summary>The first argument that is not name=value, as given.</summary>
        public static string GetPipeName(string[] args)
        {
            return (args ?? new string[0]).FirstOrDefault(a => a.IndexOf('=') < 0 && !a.StartsWith("-"));
        }

        public int Run(string[] args)
        {
            var mode = GetExecutionInfo(args, out var parameters);
            return Run(mode, parameters, GetPipeName(args), args.Length >= 1 ? args[0] : null);
        }

        /// <summary>
        /// Child mode serves the engine on the pipe until it terminates. CommandLine mode runs the
        /// JSON request given as json=... and prints the reply.
        /// </summary>
        public int Run(ExecutionMode mode, Dictionary<string, string> parameters, string pipeName = null, string arg0 = null)
        {
            if (mode == ExecutionMode.CommandLine)
            {
                if (parameters == null || !parameters.TryGetValue("json", out var json))
                {
                    Console.Error.WriteLine("Usage: <program> <pipe name> | json=<request>");
                    return 1;
                }
                Console.WriteLine(jsonRequestHandler.HandleRequest(new CommandContext(null, EngineCallContext.UnavailableEngineCallContext), json));
                return 0;
            }

            var proxy = new QvxCommandProxy(HandleRequest);
            if (eventAggregator != null) proxy.AddListener(PublishRequest);
            new QvxServer(proxy.HandleRequest).Run(pipeName ?? arg0);
            return 0;
        }

        private QvxCommandProxyFeedback PublishRequest(QvxRequest request, out QvxReply reply)
        {
            var message = new RequestReceivedEventProxy(request);
            eventAggregator.Publish(message);
            reply = message.Reply;
            return message.Feedback;
        }

        public QvxReply HandleRequest(QvxRequest request)
        {
            switch (request.Command)
            {
                case QvxCommand.QvxConnect:
                    sourceConnection?.Close();
                    var map = QvxConnection.ParseConnectionString(request.Parameters.FirstOrDefault());
                    sourceConnection = sourceConnectionFactory.Create(connectionPropertiesFactory.CreateFromPropertyMap(map, request.UserId));
                    sourceConnection.Connect(new EngineCallContext(request.AppId, request.UserId));
                    return new QvxReply();

                case QvxCommand.QvxExecute:
                    if (request.Parameters.Length < 2) return new QvxReply(QvxResult.QvxError, null, "Failed to receive query and datapipe.");
                    if (sourceConnection == null) return new QvxReply(QvxResult.QvxError, null, "Not connected.");
                    return Execute(request.Parameters[0], request.Parameters[1], new EngineCallContext(request.AppId, request.UserId));

                case QvxCommand.QvxGetExecuteError:
                    executeTask?.Wait();
                    executeTask = null;
                    var error = executeError;
                    executeError = null;
                    return error == null ? new QvxReply() : new QvxReply(QvxResult.QvxError, null, error.GetBaseException().Message);

                case QvxCommand.QvxDisconnect:
                    sourceConnection?.Close();
                    return new QvxReply();

                case QvxCommand.QvxTerminate:
                    sourceConnection?.Close();
                    sourceConnection = null;
                    return new QvxReply { Terminate = true };

                case QvxCommand.QvxGenericCommand:
                    var context = new CommandContext(request.UserId, new EngineCallContext(request.AppId, request.UserId));
                    return new QvxReply(QvxResult.QvxOK, new[] { jsonRequestHandler.HandleRequest(context, request.Parameters.FirstOrDefault()) }, null);

                case QvxCommand.QvxEditConnect:
                case QvxCommand.QvxEditSelect:
                    return editRequestHandler.HandleEditRequest(request);

                default:
                    return new QvxReply(QvxResult.QVX_UNSUPPORTED_COMMAND, null, "Unsupported command " + request.Command);
            }
        }

        /// <summary>
        /// Parses the query and waits for the table's fields, so a bad query is the Execute reply's
        /// error; the rows then go to the data pipe in the background, and a failure there is told by
        /// QvxGetExecuteError.
        /// </summary>
        private QvxReply Execute(string query, string dataPipeName, EngineCallContext engineCallContext)
        {
            var descriptor = queryParserService.Parse(sourceConnection, query, engineCallContext, null);
            var reader = dataReaderFactory.Create(sourceConnection, descriptor);
            TableInfo table;
            System.Collections.Concurrent.BlockingCollection<object[]> rows;
            Task readTask;
            try
            {
                table = SourceDataPump.Start(reader, descriptor, engineCallContext, out rows, out readTask);
            }
            catch (Exception e)
            {
                return new QvxReply(QvxResult.QvxError, null, e.GetBaseException().Message);
            }

            var header = new QvxTableHeader
            {
                TableName = table.TableName,
                Fields = table.Fields.Select(f => connectorMetadataService?.GetTypeMapping(sourceConnection.ConnectionProperties.SetKey, f.Type)?.QvxTargetType.CreateFieldHeader(f.Name)
                    ?? new QvxFieldHeader(f.Name, GetQvxFieldType(f.Type))).ToArray(),
            };
            executeError = null;
            executeTask = Task.Run(() =>
            {
                try
                {
                    using (var pipe = new NamedPipeClientStream(".", QvxPipe.TidyName(dataPipeName), PipeDirection.Out))
                    {
                        pipe.Connect(30000);
                        var writer = descriptor.IsBinaryFile ? null : new QvxTableWriter(pipe, header);
                        writer?.WriteHeader();
                        foreach (var row in rows.GetConsumingEnumerable())
                        {
                            // A file load's rows are pieces of the file, sent as they are for the engine to read the file.
                            if (writer == null) pipe.Write((byte[])row[0], 0, ((byte[])row[0]).Length);
                            // A reader may add a one-item row holding a batch of rows.
                            else if (row.Length == 1 && row[0] is RowBatch batch) writer.WriteRows(batch.Rows);
                            else writer.WriteRow(row);
                        }
                        writer?.Close();
                    }
                    readTask.Wait();
                    executeError = reader.ReadException;
                }
                catch (Exception e)
                {
                    executeError = e;
                    // Draining releases a reader blocked on a full collection.
                    foreach (var unused in rows.GetConsumingEnumerable()) { }
                }
            });
            return new QvxReply();
        }

        /// <summary>Source type names to QVX types; a field with no known type is written as a dual.</summary>
        public static QvxFieldType GetQvxFieldType(string sourceType)
        {
            switch ((sourceType ?? string.Empty).ToLowerInvariant())
            {
                case "int":
                case "integer":
                case "long":
                case "bigint":
                    return QvxFieldType.QVX_SIGNED_INTEGER;
                case "double":
                case "float":
                case "real":
                case "decimal":
                    return QvxFieldType.QVX_IEEE_REAL;
                case "string":
                case "text":
                    return QvxFieldType.QVX_TEXT;
                default:
                    return QvxFieldType.QVX_QV_DUAL;
            }
        }
    }
}
