/*
 * Opens, tests and closes an ODBC connection for one set of connection properties, using a
 * connection string built by the shared utilities. TestConnect validates the properties, opens the
 * connection on a background task with a timeout, runs post-connection checks and then always
 * closes. Connect opens under an impersonation context with up to three attempts, and takes the
 * connection from a connection cache when a feature flag is set. Each connect starts file-manager
 * tracking, which a failed connect or Close releases at most once through the _hasFileManager
 * flag. The cache choice made at connect time also decides whether Close really closes the
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using log4net;

// ReSharper disable once RedundantUsingDirective
using System.Diagnostics;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.Odbc.Services.ConnectionCacheService;
using Garvovex.Connectors.SDK.Common.Encryption;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Utilities;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Odbc
{
    /// <summary>
    /// Used to access a database through the Open Database Connectivity (ODBC) interface 
    /// </summary>
    public class OdbcConnectorSourceConnection : ISourceConnection
    {
        #region Members

        /// <summary>
        /// Set by the first Dispose(bool) call so that any later call returns at once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Fallback in seconds for the test-connect open timeout, used when QueryTimeout is missing
        /// or not an integer.
        /// </summary>
        private const int DefaultConnectionTimeout = 30;
        /// <summary>
        /// Converts seconds to the milliseconds Task.Wait expects, so 30 seconds becomes 30000.
        /// </summary>
        private const int MillisecondsMultiplier = 1000;
        private readonly OdbcDriverService _service;
        /// <summary>
        /// Null until a connect runs. Close clears it only when no cache is used, and the retry
        /// loop clears it after disposing a failed connection.
        /// </summary>
        private OdbcConnection _connection;
        private readonly EnvironmentManager _environmentManager;
        private readonly IFileManager _fileManager;
        private readonly IEncryptionService _encryptionService;
        private readonly IOAuthHelper _oauthHelper;
        private readonly IConnectionCacheService _connectionCacheService;
        /// <summary>
        /// Decided again on each ConnectInternal. When true, Close leaves the connection open and
        /// undisposed because the cache service still holds it.
        /// </summary>
        private bool _useConnectionCache;
        /// <summary>
        /// Kept from the last connect so that Close can log with the same context.
        /// </summary>
        private EngineCallContext _engineCallContext = EngineCallContext.UnavailableEngineCallContext;
        /// <summary>
        /// True between StartTracking and ReleaseFileManager. It stops a second release, because a
        /// failed connect and the Close that follows both call ReleaseFileManager.
        /// </summary>
        private bool _hasFileManager;

        private Guid id = Guid.NewGuid();
        #endregion Members
        #region Constructor
        
        /// <summary>
        /// Initializes a new instance of the <see cref="OdbcConnectorSourceConnection"/> class.
        /// </summary>
        /// <param name="service">The service.</param>
        /// <param name="connectionProperties">The connection properties.</param>
        /// <param name="environmentManager"></param>
        /// <param name="fileManager"></param>
        /// <param name="encryptionService"></param>
        /// <param name="connectionCacheService"></param>
        /// <param name="oauthService"></param>
        public OdbcConnectorSourceConnection(OdbcDriverService service, IConnectionProperties connectionProperties, EnvironmentManager environmentManager,
            IFileManager fileManager, IEncryptionService encryptionService, IConnectionCacheService connectionCacheService,
            IOAuthHelper oauthService)
        {
            // Sets a process-wide log4net property to the driver key, so later log entries carry
            // the driver of the most recently built connection. The cast throws
            // InvalidCastException for properties of any other type.
            GlobalContext.Properties["datasource"] = ((OdbcConnectionProperties)connectionProperties).DriverProperty.Value;
            _service = service;
            _fileManager = fileManager;
            ConnectionProperties = connectionProperties;
            _environmentManager = environmentManager;
            _encryptionService = encryptionService;
            _connectionCacheService = connectionCacheService;
            _oauthHelper = oauthService;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <returns>Connection string</returns>
        public string GetConnectionString()
        {
            var connectionProperties = ConnectionProperties as OdbcConnectionProperties;
            // Built fresh on every call. ConnectInternal calls it once per connect and reuses the
            // same string for every retry, the unlock action and exception rewriting.
            var connectionString = OdbcConnectorUtils.GetOdbcConnectionString(_environmentManager, _service, connectionProperties, _oauthHelper);
            return connectionString;
        }

        /// <summary>
        /// Gets the underlying ODBC connection.
        /// </summary>
        /// <value>The native connection.</value>
        public object NativeConnection
        {
            // Returns the raw OdbcConnection, or null before a connect or after an uncached Close.
            get { return _connection; }
        }

        /// <summary>
        /// Gets the connection properties.
        /// </summary>
        /// <value>The connection properties.</value>
        public IConnectionProperties ConnectionProperties
        {
            get;
            private set;
        }

        /// <summary>
        /// Maps a driver key to an action that runs with the connection string after a non-test
        /// connect succeeds. Keys that are not in the map get no action. The map is also passed to
        /// PostConnectionValidate during a test connect.
        /// </summary>
        private static readonly Dictionary<string, Action<string>> _unlockFunctionsMap = new Dictionary<string, Action<string>>
        {
            // Microsoft SQL Server
            {"mssql", UnlockDummy},
            //Azure SQL
            {"azure_sql", UnlockDummy },
            // Google BigQuery
            {"gbq", UnlockDummy},
            // Amazon Redshift
            {"redshift", UnlockDummy},
            // Apache Hive
            {"apache-hive", UnlockDummy},
            {"impala", UnlockDummy},
            // MySQL
            {"mysql", UnlockDummy},
            // Oracle
            {"oracle", UnlockDummy},
            // PostgreSQL
            {"postgres", UnlockDummy},
            // Teradata
            {"teradata", UnlockDummy},
            // Default driver (Hive)
            {"hive", UnlockDummy},
            {"presto", UnlockDummy},
            {"drill", UnlockSimbaDriver},
            {"mongo", UnlockSimbaDriver},
            {"apache-phoenix", UnlockSimbaDriver},
            {"apache-spark", UnlockSimbaDriver},
            {"snowflake" ,UnlockDummy}
        };

        /// <summary>
        /// Is the connection opened
        /// </summary>
        /// <returns></returns>
        public bool IsConnected
        {
            // Checks only that the field is set, not the connection's State. In cache mode Close
            // leaves the field set, so this stays true after Close.
            get { return _connection != null; }
        }

        /// <summary>
        /// Tests the connect.
        /// </summary>
        /// <param name="engineCallContext"></param>
        /// <param name="message">The message.</param>
        /// <param name="detailMessage">The message.</param>
        /// <param name="connectionName">Name of the connection.</param>
        /// <param name="connectionId"></param>
        /// <returns>
        /// 	<c>true</c> if successfull; otherwise <c>false</c>.
        /// </returns>
        public bool TestConnect(EngineCallContext engineCallContext, out string message, out string detailMessage, string connectionName = null, string connectionId = null)
        {
            bool result = false;
            message = string.Empty;
            detailMessage = string.Empty;

            try
            {
                // The test path validates the properties first, never uses the cache and runs no
                // unlock action. The Close in finally runs on success and on failure, so a test
                // does not leave the connection open.
                Connect(true, engineCallContext);
                result = true;
            }
            catch (Exception e)
            {
                // The user sees the innermost exception's message. The detail is filled only when
                // the exception implements IDetailMessage.
                message = e.GetBaseException().Message;
                detailMessage = (e is IDetailMessage detailMsg) ? detailMsg.DetailMessage : string.Empty;
                // The following exception occurs when Presto has no client certificate.
                if (!String.IsNullOrEmpty(detailMessage) && (detailMessage.Contains("1140")) && (ConnectionProperties.SetKey == "presto"))
                {
                    // Replaced only for the presto set key, and only when the detail contains
                    // 1140.
                    message = LocalizableResources.ConnectionTestFailureMissingCertificate;
                }
            }
            finally
            {
                Close();
            }
            
            return result;
        }

        /// <summary>
        /// Opens the Odbc connection.
        /// </summary>
        /// <param name="callContext"></param>
        public void Connect(EngineCallContext callContext)
        {
            // This context wraps the private Connect, which opens its own impersonation context
            // around ConnectInternal, so the open runs inside two nested contexts.
            using (new OdbcImpersonationContext(ConnectionProperties as OdbcConnectionProperties, callContext))
            {
                try
                {
                    Connect(false, callContext);
                }
                catch (OdbcSourceException dse)
                {
                    // Only OdbcSourceException is rewrapped, with a localized "unable to connect"
                    // prefix and its detail kept. Other exception types pass through unchanged.
                    throw new OdbcSourceException(String.Format(LocalizableResources.OdbcConnectorSourceConnection_Connect_Unable_to_connect_to_database___0_, dse.Message), dse.DetailMessage);
                }
            }
        }

        private void Connect(bool testConnectOnly, EngineCallContext callContext)
        {
            var connectionProperties = ConnectionProperties as OdbcConnectionProperties;

            // Validation runs before impersonation and before file tracking starts, so bad
            // properties fail without touching the file manager.
            if (testConnectOnly)
            {
                // Validate connection parameters.
                ValidateConnectionParameters.Validate(connectionProperties);
            }

            using (new OdbcImpersonationContext(connectionProperties, callContext))
            {
                ConnectInternal(testConnectOnly, callContext);
            }
        }

        private void ConnectInternal(bool testConnectOnly, EngineCallContext callContext)
        {
            var connectionProperties = ConnectionProperties as OdbcConnectionProperties;
            string connectionString = string.Empty;
            // A null context becomes the unavailable placeholder, so the AppId and EngineSessionId
            // reads below and the logging in Close always have a context.
            callContext = callContext ?? EngineCallContext.UnavailableEngineCallContext;
            _engineCallContext = callContext;
            // The cache is used only for a non-test connect whose flag check returns exactly true.
            // A null result counts the same as false.
            _useConnectionCache = !testConnectOnly && FeatureFlagsResolver.HasFeatureFlag(callContext, FeatureFlags.DC_ODBC_CONNECTION_CACHE) == true;
            try
            {
                // Tracking starts before anything else here can throw, and the outer catch
                // releases it on any later failure.
                _fileManager.StartTracking(connectionProperties);
                _hasFileManager = true;
                ODBCLogger.Debug("ODBCConnectorSourceConnection start using file manager");
                connectionString = GetConnectionString();
                var connectionDump = connectionProperties?.ToGarvovexConnectionString(true);
                ODBCLogger.Debug($"Generated connection string: {connectionDump}", callContext);

                _connection = (_useConnectionCache && !testConnectOnly)
                    ? _connectionCacheService.GetConnection(connectionString, callContext.AppId, callContext.EngineSessionId)
                    : new OdbcConnection(connectionString);


                var driverKey = connectionProperties?.DriverProperty?.Value ?? String.Empty;
                // Test connects and the "generic" driver key skip both the InfoMessage
                // subscription and the unlock action after opening.
                bool hasToUnlockDriver = !testConnectOnly && driverKey != "generic";
                if (hasToUnlockDriver)
                    _connection.InfoMessage += connection_InfoMessage;

                try
                {
                    if (testConnectOnly)
                    {
                        int timeoutSeconds;
                        // A missing or non-numeric QueryTimeout such as "abc" gives 30 seconds, or
                        // 30000 ms. A value of "10" gives 10000 ms.
                        if (!int.TryParse(ConnectionProperties.GetConnectionProperty("QueryTimeout")?.Value, out timeoutSeconds))
                        {
                            timeoutSeconds = DefaultConnectionTimeout;
                        }
                        var timeout = timeoutSeconds * MillisecondsMultiplier;
                        // Open runs on a separate task so the caller can stop waiting. If the wait
                        // ends first, an OdbcSourceException with a connection-timeout detail is
                        // thrown.
                        var openClosedConnectionTask = new Task(() => { _connection.Open(); });
                        openClosedConnectionTask.Start();
                        // A fault in Open reaches the outer catch as an AggregateException. That
                        // catch turns it into an ODBC error message when it holds exactly one
                        // OdbcException.
                        if (!openClosedConnectionTask.Wait(timeout) || openClosedConnectionTask.IsFaulted)
                        {
                            if (openClosedConnectionTask.Exception != null)
                                throw openClosedConnectionTask.Exception;

                            throw new OdbcSourceException(LocalizableResources.OdbcErrorMessage, LocalizableResources.OdbcConnectorSourceConnection_Connection_timeout);
                        }
                        // Runs only after Open has finished within the timeout, and receives the
                        // unlock map and the connection string.
                        ValidateConnectionParameters.PostConnectionValidate(_connection, connectionProperties, _unlockFunctionsMap, connectionString);                       
                    }
                    else
                    {
                        // Trace of the loop: the first attempt leaves maxTries at 2, so a
                        // retryable failure sleeps and retries. The second leaves 1 and retries
                        // again. The third leaves 0 and rethrows. That makes at most three opens
                        // and two 2-second waits. The logged number is the count of tries left,
                        // not the attempt number.
                        int maxTries = 3;
                        do
                        {
                            try
                            {
                                maxTries--;
                                // A connection from the cache may already be open; then Open is
                                // skipped and the loop ends.
                                if (_connection.State != ConnectionState.Open)
                                {
                                    ODBCLogger.Info($"Connection Open Attempt Number: {maxTries}", callContext);
                                    _connection.Open();
                                }
                                else
                                {
                                    ODBCLogger.Info($"Connection already opened: {maxTries}", callContext);
                                }
                                break;
                            }
                            catch (OdbcException ex)
                            {
                                // [Problem]: SQL server ODBC driver can catch an error with error code 460. (VS-317134)
                                // The root cause analysis showed that this was by connection refuse [08S01]. However, this appears often.
                                // They thought it would be nice if we could patch it by retry.
                                // Now we try 3 times so on the application side, there are 5 errors captured by the log and the exceptions are delayed for 4 seconds.
                                // A complete solution seems to be that it is enough to confirm that there are two devices that actually have the same error, Change SQL Server ODBC driver from Simba to Microsoft for general specifications.
                                // If the problem still occurs, please listen to unreproducible logs.
                                if (ex.Message.Contains("[08001]") || ex.Message.Contains("[08S01] [Garvovex][SqlServer]"))
                                {
                                    // A failed cached connection is both removed from the cache
                                    // and freed; an uncached one is disposed.
                                    if (_useConnectionCache)
                                    {
                                        _connectionCacheService.RemoveConnection(_connection);
                                        _connectionCacheService.MakeFree(_connection);
                                    }
                                    else
                                    {
                                        _connection.Dispose();
                                    }

                                    _connection = null;

                                    if (maxTries > 0)
                                    {
                                        // A fixed 2-second pause, then a replacement connection is
                                        // built, taken from the cache again when caching is on.
                                        Thread.Sleep(2000);
                                        _connection = (_useConnectionCache)
                                            ? _connectionCacheService.GetConnection(connectionString, callContext.AppId, callContext.EngineSessionId)
                                            : new OdbcConnection(connectionString);
                                        ODBCLogger.Warn($"Sql Exception: {ex.Message}, Number of tries {maxTries}", callContext);
                                    }
                                    else
                                    {
                                        ODBCLogger.Error($"out of attempts, quit open connection", callContext);
                                        // Rethrowing keeps the original OdbcException, which the
                                        // outer catch then rewrites.
                                        throw;
                                    }
                                }
                                else
                                {
                                    throw;
                                }
                            }
                        } while (maxTries > 0);

                        // This key check ignores case, unlike the exact-match checks against
                        // "generic" and the unlock map.
                        if (string.Equals(driverKey, "snowflake", StringComparison.OrdinalIgnoreCase))
                            OdbcWrapper.OdbcWrapper.Create(OdbcWrapper.OdbcWrapperCreateMode.Default).AddApplicationToSnowlakeConnection(_connection, "Garvovex");
                    }
                }
                catch (Exception ex)
                {
                    ODBCLogger.Error($"Error during connect", callContext, ex);
                    // Attempting to get IsEncryptionEnabled before the adapter is fully initialized can cause an exception; we do not need to have this upfront in case of connection test.
                    bool? isEncryptionEnabled = null;
                    // Only the concrete EncryptionService is queried; for any other implementation
                    // null is passed on.
                    if (_encryptionService is EncryptionService)
                    {
                        isEncryptionEnabled = _encryptionService.IsEncryptionEnabled(connectionProperties);
                    }

                    // Only an OdbcException, thrown directly or as the single inner exception of
                    // an AggregateException, is rewritten using the connection string and the
                    // encryption state. Every other exception is rethrown unchanged.
                    if (ex is OdbcException)
                    {
                        throw OdbcConnectorUtils.ReplaceException(ex, connectionString, isEncryptionEnabled);
                    }
                    else if (ex is AggregateException)
                    {
                        AggregateException aggregateException = ex as AggregateException;
                        if (aggregateException.InnerExceptions.Count == 1 && aggregateException.InnerExceptions[0] is OdbcException)
                        {
                            throw OdbcConnectorUtils.ReplaceException(aggregateException, connectionString, isEncryptionEnabled);
                        }
                        else
                        {
                            throw;
                        }
                    }
                    else
                    {
                        throw;
                    }
                }
                // Runs only after the connection is open and, for Snowflake, after the application
                // name is added.
                if (hasToUnlockDriver && _unlockFunctionsMap.ContainsKey(driverKey))
                {
                    _unlockFunctionsMap[driverKey](connectionString);
                }            
            }
            catch (Exception)
            {
                // Any failure after StartTracking, including the rewritten exceptions, releases
                // file tracking before propagating. The connection field is not cleared here.
                ODBCLogger.Debug($"ODBCConnectorSourceConnection Releasing file manager {_hasFileManager}, in exception");
                ReleaseFileManager();
                throw;
            }
        }

        public void ReleaseFileManager()
        {
            // Clearing the flag before calling Release makes a second call a no-op, even if
            // Release throws.
            if(_hasFileManager)
            {
                _hasFileManager = false;
                _fileManager.Release();
            }
        }

        /// <summary>
        /// Reports whether a host refers to this machine: either an IPv6 loopback literal, or a
        /// name whose resolved addresses include a loopback address or one of the local host's own
        /// addresses.
        /// </summary>
        private static bool IsUriLocalHost(string hostUri)
        {
            IPAddress address;
            try
            {
                if (IPAddress.TryParse(hostUri, out address) && IPAddress.IsLoopback(address) &&
                    address.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    return true;
                }
                // Get host IP addresses
                var hostAddresses = Dns.GetHostAddresses(new UriBuilder(hostUri).Uri.DnsSafeHost);
                // Get local host IP addresses
                var localHostAddresses = Dns.GetHostAddresses(Dns.GetHostName());

                // Check if the server is loopback
                foreach (var hostAddress in hostAddresses)
                {
                    if (IPAddress.IsLoopback(hostAddress))
                    {
                        return true;
                    }

                    // Check if the server has the same IP as the host IP 
                    // (in case of specifying the external IP directly instead of loopback)
                    foreach (var localHostAddress in localHostAddresses)
                    {
                        if (hostAddress.Equals(localHostAddress))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any parse, URI or DNS failure is reported as invalid connection properties.
                throw new InvalidConnectionPropertiesException($"Error applying URI restrictions: {e.Message}");
            }
            return false;
        }

        [DebuggerHidden]
        private void UnlockProgressDriver()
        {
            // Runs a resource-provided statement on the current connection. Failures are only
            // traced, and the InfoMessage handler is removed in every case.
            OdbcCommand stat = new OdbcCommand(OdbcWrapper.Utils.GetResource(OdbcWrapper.ResourceMode.PROGRESS_UNLOCK), _connection);
            try
            {
                stat.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                Trace.WriteLine(LocalizableResources.OdbcConnectorSourceConnection_UnlockDriver_Driver_unlock_message_ + e.Message);
            }
            finally
            {
                _connection.InfoMessage -= connection_InfoMessage;
            }
        }

        [DebuggerHidden]
        private static void UnlockSimbaDriver(string connectionString)
        {
            if (String.IsNullOrWhiteSpace(connectionString))
                OdbcWrapper.OdbcWrapper.Create(OdbcWrapper.OdbcWrapperCreateMode.Default).UnlockSimbaDriver(connectionString);
        }

        /// <summary>
        /// Does nothing, so drivers mapped to it have no unlock step.
        /// </summary>
        [DebuggerHidden]
        private static void UnlockDummy(string connectionString)
        {
        }

        /// <summary>
        /// Closes the connection.
        /// </summary>
        public void Close()
        {
            try
            {
                //Close ODBC Connection only if not using IConnectionCacheService.
                if (!_useConnectionCache)
                {
                    // Closes only a connection that is not already closed, then disposes it and
                    // clears the field so later Close calls skip it.
                    if (_connection != null && _connection.State != ConnectionState.Closed)
                    {
                        ODBCLogger.Info("Close method called. Closing open connection.", _engineCallContext);
                        _connection.Close();
                    }
                    _connection?.Dispose();
                    _connection = null;
                }
            }
            catch (Exception e)
            {
                // Any failure while closing or disposing becomes a plain Exception with a
                // localized message. The finally block still releases the file manager.
                throw new Exception(string.Format(LocalizableResources.OdbcConnectorSourceConnection_Close_Unable_to_close_database_connection___0_, e.Message));
            }
            finally
            {
                ODBCLogger.Debug($"ODBCConnectorSourceConnection Releasing file manager {_hasFileManager}, in close");
                ReleaseFileManager();
            }
        }

        /// <summary>
        /// Subscribed during non-test connects. Informational messages from the driver are received
        /// and ignored.
        /// </summary>
        private void connection_InfoMessage(object sender, OdbcInfoMessageEventArgs e)
        {
            return;
        }
        
        /// <summary>
        /// Disposes the connection.
        /// </summary>
        public void Dispose()
        {
            // Suppressing finalization is safe here because Dispose(true) has already closed the
            // connection and released the file manager.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A repeated Dispose returns here, so Close runs at most once through this path.
            if (_disposed)
            {
                return;
            }
            if (disposing)
            {
                Close();
            }
            _disposed = true;
        }

        #endregion
    }
}
