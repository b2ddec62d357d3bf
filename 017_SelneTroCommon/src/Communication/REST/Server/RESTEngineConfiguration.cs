/*
 * Holds one REST engine's fixed settings (root path, port, connection name, SSL) alongside its
 * route container, parsed-method tree and optional method limiter.
 */
using System;

namespace SelneTro.Common.Communication.REST.Server
{
    public class RESTEngineConfiguration
    {
        public RESTEngineConfiguration(string serverRootPath, int listenerPort, string connectionName, bool useSSL)
        {
            ServerRootPath = serverRootPath;
            // True only when the root path is exactly "/"; a null serverRootPath throws
            // NullReferenceException here.
            HasEmptyServerRootPath = ServerRootPath.Equals("/", StringComparison.OrdinalIgnoreCase);
            ListenerPort = listenerPort;
            ConnectionName = connectionName;
            UseSSL = useSSL;
            Routes = new RouteContainer();
            ParsedMethods = new ParsedMethodTree();
        }

        public bool UseSSL { get; }
        public string ServerRootPath { get; }
        public bool HasEmptyServerRootPath { get; }
        public string ConnectionName { get; }
        public int ListenerPort { get; }
        public RouteContainer Routes { get; private set; }
        public IMethodLimiter MethodLimiter { get; set; }

        public IParsedMethodTree ParsedMethods { get; }

        public void ClearRoutes()
        {
            // Replaces the container instead of emptying it, so code still holding the old Routes
            // object keeps its routes.
            Routes = new RouteContainer();
        }
        public void ClearParsedMethods()
        {
            ParsedMethods.Clear();
        }
    }
}
