/*
 * Opens an engine session for one app using the stored engine URI, session key, user identity and
 * client certificates. LoadNewSession connects directly to the engine location, finds the app by
 * GUID id or otherwise by name, and returns a session bound to that app and the session key. It
 * also hands back the location and app identifier through out parameters. Each step is logged at
 * debug level only when enableLog is true.
 */
using System;

using Garvovex.Engine;
using SelneTro.Client;
using SelneTro.Logging;
using Garvovex.Printing.Sense.Logging;
using System.Security.Cryptography.X509Certificates;

namespace Garvovex.Printing.Sense.Mashup.WebSocketProxy
{
    public class SenseAppInfo
    {
        private readonly string _userDirectory;
        private readonly string _userId;
        private readonly X509Certificate2Collection _certificates;
        private IQSLog _logger;

        public SenseAppInfo(IQSLogManager qsLogManager, string appId, Uri engineUri, string sesssionKey, string userDirectory, string userId, X509Certificate2Collection certificates)
        {
            EngineUri = engineUri;
            SessionKey = sesssionKey;
            _userDirectory = userDirectory;
            _userId = userId;
            _certificates = certificates;
            _logger = qsLogManager.GetLogger(Facility.OnPremMashup, GetType());
            QsLogManager = qsLogManager;
            AppId = appId;
        }

        public Uri EngineUri { get; }
        public string SessionKey { get; }
        public IQSLogManager QsLogManager { get; }

        public string AppId { get; }

        public ISession LoadNewSession(out ILocation location, out IAppIdentifier appIdentifier, int timeoutMillisec = 300000, bool enableLog = false)
        {
            if (enableLog)
            {
                _logger.DebugFormat("LoadNewSession started : {0}", EngineUri);
            }
            var appIdString = AppId;

            // The timeout has a floor of 30 seconds: 10000 becomes 30000, while the default 300000
            // is kept. It is written to a static property of RpcConnection, so the value is shared
            // across the process and the last caller's value wins.
            var millisecTimeout = Math.Max(30000, timeoutMillisec);
            if (enableLog)
            {
                _logger.DebugFormat("1/4 - Setting Sense Engine timeout to {0} ms for connection {1} ...", millisecTimeout, EngineUri);
            }

            SelneTro.JsonRpc.RpcConnection.Timeout = millisecTimeout;

            if (enableLog)
            {
                _logger.DebugFormat("2/4 - Connecting to Sense Engine {0} ...", EngineUri);
            }
            location = Location.FromUri(EngineUri);
            if (enableLog)
            {
                _logger.DebugFormat("3/4 - Connecting to Sense Engine {0} ...", EngineUri);
            }
            location.AsDirectConnection(_userDirectory, _userId, false, false, _certificates);

            if (enableLog)
            {
                _logger.DebugFormat("4/4 - Connecting to Sense Engine {0} ...", EngineUri);
            }

            if (enableLog)
            {
                _logger.DebugFormat("Connected to Sense Engine {0}", location.ServerUri);
            }

            // A string that parses as a GUID is looked up only by id, so an app whose name looks
            // like a GUID is not found by name; anything else is looked up by name. Both paths
            // throw when no app matches.
            if (Guid.TryParse(appIdString, out _))
            {
                appIdentifier = location.AppWithIdOrDefault(appIdString);
                if (appIdentifier == null)
                {
                    throw new Exception("Cannot find a Sense app with id " + appIdString);
                }
            }
            else
            {
                appIdentifier = location.AppWithNameOrDefault(appIdString);
                if (appIdentifier == null)
                {
                    throw new Exception("Wrong Sense app id format or cannot find a Sense app with name " + appIdString);
                }
            }

            return Session.WithApp(appIdentifier, SessionKey);
        }
    }
}
