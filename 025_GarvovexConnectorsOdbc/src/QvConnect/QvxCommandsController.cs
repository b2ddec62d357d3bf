using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.CompilerServices;
using Autofac;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator;
using Garvovex.Connectors.SDK.Common.Utilities.EventAggregator.Events;

namespace Garvovex.Connectors.Odbc.QvConnect
{
    /// <summary>
    ///  This class corresponds to a QvxServer serving a single legacy qvx connection. (Each user can open 
    ///  multiple QVX tables on multiple connections. Each connection will have a different pipe to communicate between
    ///  the QvxServer and the child process(QvOdbcConnectorPackage.exe).
    ///  QvxCommandsController subscribes to events from the QvxCommandProxy which handles all the communication 
    ///  between the QvxServer and QvxCommandsController.
    /// </summary>
    public class QvxCommandsController : ISubscriber<RequestReceivedEventProxy>, IQvxCommandsController
    {
        /// <summary>
        /// Each controller owns one QvConnectController; it is created in the constructor and never
        /// replaced, so its Driver and started state carry over between commands on this
        /// connection.
        /// </summary>
        private readonly QvConnectController _qvConnectController;
        private readonly IEventAggregator _eventAggregator;
        private readonly IContainer _container;
        private readonly IFileManager _fileManager;
        /// <summary>
        /// Set by CreateSourceConnection on Connect or MultipleExecute; Execute reads its driver
        /// property without a null check, so Execute depends on a prior Connect.
        /// </summary>
        private ISourceConnection _sourceConnection;
        /// <summary>
        /// Only the suffix is held here; the code shown never combines it with anything.
        /// </summary>
        private const string ReadingStrategyKeyBase = "-reading-strategy";
        /// <summary>
        /// Gates every command except Connect and MultipleExecute. Both are let through
        /// unconditionally because they are the commands that recompute this flag.
        /// </summary>
        private bool _enabled;
        private string _sourceConnectionString;
        /// <summary>
        /// Set only after StartTracking succeeds, so ReleaseFileManager never calls Release for a
        /// tracking that was not started. Being cleared before Release makes a second call a no-op.
        /// </summary>
        private bool _usingFileManager = false;
        /// <summary>
        /// Per-instance id that appears only in debug log lines. It lets tracking and releasing of
        /// the file manager be matched across several controllers running at once.
        /// </summary>
        private Guid guid = Guid.NewGuid();

        public QvxCommandsController(IEventAggregator eventAggregator, IContainer container, IFileManager fileManager)
        {
            _qvConnectController = new QvConnectController();
            _eventAggregator = eventAggregator;
            // Subscribing inside the constructor means the aggregator can deliver events as soon
            // as construction finishes. The finalizer is the only place that unsubscribes.
            _eventAggregator.Subscribe(this);
            _container = container;
            _fileManager = fileManager;
            //By default QvConnectController is enabled since we don't have a connection string / driver name to check.
            _enabled = true;
        }
    

        /// <summary>
        /// Balances the StartTracking call in CreateSourceConnection. It is called from the finally
        /// blocks of Connect and MultipleExecute and from the Execute path that rejects a request.
        /// </summary>
        private void ReleaseFileManager()
        {
            if (_usingFileManager)
            {
                ODBCLogger.Debug("QvxCommandController" + guid.ToString() +" Releasing file manager");
                _usingFileManager = false;

                _fileManager.Release();
            }
        }
        /// <summary>
        /// The finalizer runs only after the object is no longer reachable. While the aggregator
        /// still holds a reference to this subscriber, neither the unsubscribe nor the close
        /// happens from here.
        /// </summary>
        ~QvxCommandsController()
        {
            _eventAggregator.Unsubscribe(this);
            _sourceConnection?.Close();
        }

        /// <summary>
        /// This method is passed as a delegate to ParseConnectionString and decodes the key value pair in the connection string.
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <param name="parameterName"></param>
        /// <param name="parameterValue"></param>
        protected void AddParameterDelegate(Dictionary<string, string> parameterDictionary, string parameterName, string parameterValue)
        {
            // Dictionary.Add throws ArgumentException when a decoded key repeats, so a connection
            // string that names the same parameter twice fails parsing.
            parameterDictionary.Add(ConnectionStringParser.Decode(parameterName), ConnectionStringParser.Decode(parameterValue));
        }

        /// <summary>
        /// This method is the handler that is invoked when the QvxCommandsController receives events from the QvxCommandProxy. The responses for any events will
        /// also go back through the QvxCommandProxy, so there are handlers present  on the QvxCommandProxy side as well.
        /// </summary>
        /// <param name="message">This contains the request, reply of an event, as well as any feedback sent back from the QvxCommandProxy.</param>
        public void Handler(RequestReceivedEventProxy message)
        {
            // Any other command is answered Served and left untouched when the controller is
            // disabled or not started, so the proxy can let another handler deal with it.
            if ((_enabled && _qvConnectController.IsStarted) || message.Request.Command == QvxCommand.QvxConnect || message.Request.Command == QvxCommand.QvxMultipleExecute)
            {
                switch (message.Request.Command)
                {
                    //Connect is only received once, when QvxServer receives the first lib:// request in the connst editor or in the load script. From this
                    // point on, QvxCommandsController is subscribed to events from the QvxCommandProxy which receives all the commands sent to the QvxServer.
                    case QvxCommand.QvxConnect:
                        // A Connect with no parameters passes null on to ParseConnectionString.
                        var connectionString = message.Request.Parameters.Length > 0 ? message.Request.Parameters[0] : null;
                        try
                        {
                            CreateSourceConnection(connectionString);
                            // Recomputes the enabled flag from the driver property of the
                            // connection that was just created. CreateSourceConnection has already
                            // set the flag once with the same rule.
                            ReevaluateEnabled(isStandalone: false);

                        // When disabled, Served is reported without connecting, and later commands
                        // fall through to the else branch at the bottom.
                        if (_enabled) {
                        var reply = _qvConnectController.Connect(message.Request, _sourceConnectionString);
                        // QvxOK is reported as Served so that the proxy sends its own reply. On
                        // failure the reply from QvConnectController is sent back instead.
                        if (reply.Result == QvxResult.QvxOK)
                        {
                            message.SetFeedback(QvxCommandProxyFeedback.Served);
                        }
                        else
                        {
                            message.SetFeedback(QvxCommandProxyFeedback.Replied);
                            message.Reply = reply;
                        }
                    }
                        else
                        {
                            message.SetFeedback(QvxCommandProxyFeedback.Served);
                        }

                        }
                        finally
                        {
                            // Connect releases the file manager whether or not it succeeds. This
                            // means the file manager is tracked only while the connection is being
                            // created.
                            ReleaseFileManager();
                        }

                        break;
                    //This is the command used to fetch data for a qvx table.
                    case QvxCommand.QvxExecute:
                        var request = message.Request;
                        //Parameter length is 2 because there is a sql query parameter, and a DataPipeName parameter which is generated in the QvxCommandsController.
                        if (request.Parameters == null || request.Parameters.Length < 2)
                        {
                            // When fewer than two parameters arrive, this reply is sent without
                            // touching _sourceConnection or the controller.
                            message.Reply = new QvxReply(QvxResult.QvxError, null, "Failed to receive query and datapipe.");
                            message.SetFeedback(QvxCommandProxyFeedback.Replied);
                            ReleaseFileManager();
                            break;
                        }

                        // This dereferences _sourceConnection, which is assigned only on Connect
                        // or MultipleExecute; in this handler the only way into Execute is the
                        // enabled-and-started branch.
                        var driverName = _sourceConnection.ConnectionProperties.GetConnectionProperty(ConnectionPropertiesConstants.Driver).Value;
                        OdbcConnectorUtils.LogSQLStatement(message.Request.Parameters[0], driverName, EngineCallContext.UnavailableEngineCallContext);
                        //Executing the QVX Table query.
                        message.Reply = _qvConnectController.Execute(message.Request);
                        message.SetFeedback(QvxCommandProxyFeedback.Replied);
                        break;
                    //This is the command used to check if there have been any errors in fetching the qvx table and passed them back. This call always comes after fetching the data.
                    case QvxCommand.QvxGetExecuteError:
                        message.Reply = _qvConnectController.GetExecuteError(message.Request);
                        message.SetFeedback(QvxCommandProxyFeedback.Replied);
                        break;
                    //This command disconnects a single QvxTable from the QvxCommandController, but doesn't terminate it. We don't use this command since
                    // we always execute 1 table per QvxServer and pipe.
                    case QvxCommand.QvxDisconnect:
                        _qvConnectController.Disconnect(message.Request);
                        message.SetFeedback(QvxCommandProxyFeedback.Served);
                        // Closing the source connection after Disconnect means a later Execute on
                        // this controller would use a closed connection.
                        _sourceConnection?.Close();
                        break;
                    //And this command terminates the whole QvxServer/connection.
                    case QvxCommand.QvxTerminate:
                        // We are here because In Driver Manager > When clicking on test connection we instantiate a QvxServer with an 'Execute' request.
                        // (meaning that after we returned to the engine with 'QvxOk', we don't receive an 'Execute' command as we would normally.
                        // We get a 'Terminate' command instead!) We need to reevaluate here so that nothing gets left open (pipes or connections to the external system).
                        // In case of other provider types, this has the responsibility to close the opened OdbcConnection.
                        ReevaluateEnabled(isStandalone: false);
                        _qvConnectController.Terminate(message.Request);
                        message.SetFeedback(QvxCommandProxyFeedback.Served);
                        _sourceConnection?.Close();
                        break;
                    //This command standalone method handles a single fetching command for a table by initializing the connection, executing the query, and disconnecting.
                    // The external driver does not have to do anything different to handle a standalone request, since it just uses the QvxCommandsController. It's just
                    // sending the events from a separate process instead.
                    case QvxCommand.QvxMultipleExecute:
                        // MultipleExecute expects at least four parameters. Index 0 holds the
                        // query, 2 the connection string and 3 the output file path, and a shorter
                        // array throws IndexOutOfRangeException.
                        connectionString = message.Request.Parameters[2];
                        try
                        {
                            CreateSourceConnection(connectionString);
                            // In standalone mode the driver is taken from the raw connection
                            // string rather than from the parsed properties.
                            ReevaluateEnabled(isStandalone: true);

                        // Only proceed if the driver type (passsed in the DSN) is a Garvovex driver.
                        if (_enabled)
                        {
                            // ExecuteStandalone replays Connect, Execute, GetExecuteError,
                            // Disconnect and Terminate, and its first non-OK reply becomes this
                            // message's reply.
                            message.Reply = ExecuteStandalone(message);
                            message.SetFeedback(QvxCommandProxyFeedback.Replied);
                        }
                        else
                        {
                            message.SetFeedback(QvxCommandProxyFeedback.Served);
                        }
                }
                        finally
                        {
                            ReleaseFileManager();
                        }
                        break;
                    default:
                        // Commands not listed here are acknowledged as Served and do nothing.
                        message.SetFeedback(QvxCommandProxyFeedback.Served);
                        break;
                }
            }
            else
            {
                message.SetFeedback(QvxCommandProxyFeedback.Served);
            }
        }

        /// <summary>
        /// We need to reevaluate each time to make sure it's still enabled. It could have been turned off (if we previously evaluated true then now we're false).
        /// </summary>
        private void ReevaluateEnabled(bool isStandalone)
        {
            // Empty only until one of the branches below assigns it; in standalone mode every path
            // either assigns it or throws.
            string driverName = "";

            // Outside standalone mode the driver comes straight from the parsed connection
            // properties.
            if (!isStandalone)
            {
                driverName = _sourceConnection.ConnectionProperties.GetConnectionProperty(ConnectionPropertiesConstants.Driver).Value;
            }
            else
            {
                // If standalone - we need to parse it as we come from a concatenated string that contains both the raw connection string and the one base64 encoded.
                // The raw connection string is used for the stand-alone (since it doesn't connect to the QS) while the other encoded one is used for initializing the source connection (on a separate thread, pipe).

                // DSN/Driver name always comes first. For Garvovex generated connection strings is "Garvovex-x" (for legacy connectors) where x is the driver type (hive, spark, etc.)
                // For custom generated connection strings ('Custom ODBC Connectors' or 'ODBC Connectors') it will come as DSN/driver (user input values).
                // We only use the odbc connector with Garvovex DSN/driver values (strip the Garvovex- part) though.
                if (_sourceConnectionString.StartsWith("DSN=")) {
                    // Takes the text between "DSN=" and the first ';', for example
                    // "DSN=Garvovex-hive;..." gives "Garvovex-hive". With no ';', IndexOf returns
                    // -1 and Substring throws.
                    driverName = _sourceConnectionString.Substring(0, _sourceConnectionString.IndexOf(";")).Substring("DSN=".Length);
                }
                else
                if (_sourceConnectionString.StartsWith("driver=")) { 
                    driverName= _sourceConnectionString.Substring(0, _sourceConnectionString.IndexOf(";")).Substring("driver=".Length);
                }
                else
                {
                    throw new Exception("Unexpected connection string format in standalone mode");
                }
                // Use only if legacy driver
                if (!driverName.StartsWith("Garvovex-"))
                {
                    throw new Exception("Unexpected connection string format in standalone mode, DSN or driver are not starting with (Garvovex-xxx)");
                }

                // Strips the prefix, so "Garvovex-hive" becomes "hive".
                driverName = driverName.Substring("Garvovex-".Length);
            }

            _qvConnectController.Driver = driverName;


            // The controller handles the request only when the driver uses the engine strategy and
            // the bulk reader is off. If either condition fails, commands are passed on as Served.
            _enabled = _qvConnectController.IsStrategyEngine() && !isBulkReaderEnabled(_sourceConnection);
        }

        private void CreateSourceConnection(string connectionString)
        {
            var connectionPropetiesFactory = _container.Resolve<IConnectionPropertiesFactory>();
            // Each key and value is decoded through AddParameterDelegate as it is parsed.
            var connectionProperties = QvxConnection.ParseConnectionString(connectionString, AddParameterDelegate);
            var connectionPropertiesObject = connectionPropetiesFactory.CreateFromPropertyMap(connectionProperties);
            var sourceConnectionFactory = _container.Resolve<ISourceConnectionFactory>();
            _sourceConnection = sourceConnectionFactory.Create(connectionPropertiesObject);

            // The as-cast yields null when the properties are not OdbcConnectionProperties, and
            // null is then passed to StartTracking.
            _fileManager.StartTracking(connectionPropertiesObject as OdbcConnectionProperties);
            // Assumes the factory returned an OdbcConnectorSourceConnection; any other type makes
            // the cast null and this line throws NullReferenceException.
            _sourceConnectionString = (_sourceConnection as OdbcConnectorSourceConnection).GetConnectionString();
            // Set only after StartTracking returns, so an exception before this point leaves the
            // flag false and the finally blocks skip Release.
            _usingFileManager = true;
            ODBCLogger.Debug("QvxCommandController" + guid.ToString() + " Start using file manager");

            _qvConnectController.Driver = _sourceConnection.ConnectionProperties.GetConnectionProperty(ConnectionPropertiesConstants.Driver).Value;
            // Same rule as ReevaluateEnabled. It gives the flag a value even if the reevaluation
            // that follows throws.
            _enabled = _qvConnectController.IsStrategyEngine() && !isBulkReaderEnabled(_sourceConnection);
        }

        private bool isBulkReaderEnabled(ISourceConnection connection)
        {
            // FORCE_BULK_READER also serves as the default for useBulkReader when the connection
            // does not set that property.
            bool forceBulkReader = OdbcConnectorUtils.GetBooleanEnvironmentVariable(ConnectionPropertiesConstants.FORCE_BULK_READER_VARIABLE);
            bool disableBulkReader = OdbcConnectorUtils.GetBooleanEnvironmentVariable(ConnectionPropertiesConstants.DISABLE_BULK_READER_VARIABLE);
            bool useBulkReader = ConnectionPropertiesUtils.GetBoolPropertyValue(connection.ConnectionProperties, ConnectionPropertiesConstants.UseBulkReader, forceBulkReader);


            // DISABLE_BULK_READER overrides everything else; otherwise either the force variable
            // or the connection property turns the bulk reader on.
            bool bulkReaderEnabled = !disableBulkReader
                                     && (forceBulkReader || useBulkReader);

            return bulkReaderEnabled;
        }

        /// <summary>
        /// This method mimics the calls that the GarvovexEngine will send to the QvxServer when a table is executing. Basically the QvxCommandsController is initialized, a pipe
        /// is created with the QvxCommandsController, and then we perform the connect, execute, getexecuteerror, disconnect, and terminate commands, which is the same sequence that would be sent from
        /// the GarvovexEngine.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private QvxReply ExecuteStandalone(RequestReceivedEventProxy message)
        {
            //Build a connectrequest
            var connectRequest = CreateConnectRequest(message);
            //connect to _qvConnectController
            var reply = _qvConnectController.Connect(connectRequest, _sourceConnectionString);
            // The steps stop at the first reply that is not OK, so later steps such as Terminate
            // are skipped once a step fails.
            if (reply.Result != QvxResult.QvxOK)
            {
                return reply;
            }
            //initialize data pipe in qvconncetcontroller
            _qvConnectController.InitDataPipe();

            //Build execute request
            var executeRequest = CreateExecuteRequest(message, _qvConnectController.DataPipeName);
            //execute
            reply = _qvConnectController.Execute(executeRequest);
            if (reply.Result != QvxResult.QvxOK)
            {
                return reply;
            }
            // Blocks with no timeout until a client connects to the data pipe.
            _qvConnectController.NamedPipeDataServerStream.WaitForConnection();
            //read data
            var dataPipeStream = _qvConnectController.NamedPipeDataServerStream;
            var buffer = new Byte[1024];
            // File.Create truncates an existing file, so a shorter result leaves no old bytes at
            // the end of that file.
            using (var writer = new BinaryWriter(File.Create(message.Request.Parameters[3])))
            {
                while (true)
                {
                    // A read of zero bytes means the writer has closed the pipe, which ends the
                    // copy loop.
                    var count = dataPipeStream.Read(buffer, 0, 1024);
                    if (count == 0) break;
                    writer.Write(buffer, 0, count);
                }

                writer.Flush();
                writer.Close();
            }

            //build get execute reply
            var getExecuteErrorRequest = CreateGetExecuteErrorRequest(message);
            // GetExecuteError is called only after the whole data stream has been copied, which is
            // the same order the engine uses.
            reply = _qvConnectController.GetExecuteError(getExecuteErrorRequest);
            if (reply.Result != QvxResult.QvxOK)
            {
                return reply;
            }
            //build disconnect
            var disconnectRequest = CreateDisconnectRequest(message);
            reply = _qvConnectController.Disconnect(disconnectRequest);
            if (reply.Result != QvxResult.QvxOK)
            {
                return reply;
            }
            //build terminate
            var terminateRequest = CreateTerminateRequest(message);
            reply = _qvConnectController.Terminate(terminateRequest);
            return reply;
        }

        /// <summary>
        /// All these methods below simply create an initialize a QvxRequest object for the various commands we need to initialize/execute a sequence with the QvxCommandsController.
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        private static QvxRequest CreateConnectRequest(RequestReceivedEventProxy message)
        {
            var request = new QvxRequest();
            request.Command = QvxCommand.QvxConnect;
            request.AppId = message.Request.AppId;
            request.UserId = message.Request.UserId;
            request.Options = new QvxConnectOptions();
            request.Options.Provider = "QvOdbcConnectorPackage.exe";
            request.Options.AllowPrompt = false;
            request.Options.AutoCommit = true;
            // The timeout is passed as the string "-1" rather than as a number.
            request.Options.ConnectTimeoutSec = "-1";
            request.Options.ReadOnly = true;
            return request;
        }
        private static QvxRequest CreateExecuteRequest(RequestReceivedEventProxy message, string dataPipeName)
        {
            var request = new QvxRequest();
            request.Command = QvxCommand.QvxExecute;
            request.AppId = message.Request.AppId;
            request.UserId = message.Request.UserId;
            request.Options = new QvxConnectOptions();
            request.Options.Provider = "QvOdbcConnectorPackage.exe";
            request.Options.AllowPrompt = false;
            request.Options.AutoCommit = true;
            request.Options.ConnectTimeoutSec = "-1";
            request.Options.ReadOnly = true;
            request.Parameters = new[]{
                message.Request.Parameters[0],
                "\\\\.\\pipe\\" + dataPipeName
            };
            return request;
        }
        private static QvxRequest CreateGetExecuteErrorRequest(RequestReceivedEventProxy message)
        {
            var request = new QvxRequest();
            request.Command = QvxCommand.QvxGetExecuteError;
            request.AppId = message.Request.AppId;
            request.UserId = message.Request.UserId;
            request.Options = new QvxConnectOptions();
            request.Options.Provider = "QvOdbcConnectorPackage.exe";
            request.Options.AllowPrompt = false;
            request.Options.AutoCommit = true;
            request.Options.ConnectTimeoutSec = "-1";
            request.Options.ReadOnly = true;
            request.Parameters = new[]{
                ""
            };
            return request;
        }
        private static QvxRequest CreateDisconnectRequest(RequestReceivedEventProxy message)
        {
            var request = new QvxRequest();
            request.Command = QvxCommand.QvxDisconnect;
            request.AppId = message.Request.AppId;
            request.UserId = message.Request.UserId;
            request.Options = new QvxConnectOptions();
            request.Options.Provider = "QvOdbcConnectorPackage.exe";
            request.Options.AllowPrompt = false;
            request.Options.AutoCommit = true;
            request.Options.ConnectTimeoutSec = "-1";
            request.Options.ReadOnly = true;
            request.Parameters = new[]{
                ""
            };
            return request;
        }
        private static QvxRequest CreateTerminateRequest(RequestReceivedEventProxy message)
        {
            var request = new QvxRequest();
            request.Command = QvxCommand.QvxTerminate;
            request.AppId = message.Request.AppId;
            request.UserId = message.Request.UserId;
            request.Options = new QvxConnectOptions();
            request.Options.Provider = "QvOdbcConnectorPackage.exe";
            request.Options.AllowPrompt = false;
            request.Options.AutoCommit = true;
            request.Options.ConnectTimeoutSec = "-1";
            request.Options.ReadOnly = true;
            request.Parameters = new[]{
                ""
            };
            return request;
        }
    }
}
