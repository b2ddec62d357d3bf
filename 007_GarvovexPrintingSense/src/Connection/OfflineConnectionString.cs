/*
 * Reads a connection string that names either a local engine or a proxy address, plus debug and
 * desktop flags. It turns that into an engine location and an HTTP server address. Exactly one of
 * the local and proxy keys must be present.
 */
using System;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Util;

namespace Garvovex.Printing.Sense.Connection
{
    /// <summary>
    /// Can have any of local or proxy
    /// </summary>
    public class OfflineConnectionString : ConnectionString
    {
        static OfflineConnectionString()
        {
            LibsManager.Initialize();
        }

        public OfflineConnectionString(string connectionString) : base(connectionString)
        {
        }

        /// <summary>
        /// Both local and proxy together cannot exist
        /// </summary>
        protected override void CheckValid()
        {
            base.CheckValid();
            // Only whether each key is present and parses counts here, not its value. So
            // local=false with no proxy passes, while both keys or neither throw. A proxy that is
            // not an absolute URI counts as absent.
            var local = TryGetLocal(out _);
            // Convert to bool because we want <>
            if (local != TryGetProxy(out _)) return;
            if (local) throw new ArgumentException("Both Local and Proxy specified", nameof(Local));
            throw new ArgumentException("Missing parameter", nameof(Proxy));
        }

        private bool TryGetProxy(out Uri proxyUri)
        {
            proxyUri = null;
            if (!TryGet<string>("proxy", out var proxy)) return false;
            if (!Uri.TryCreate(proxy, UriKind.Absolute, out proxyUri)) return false;
            var ub = new UriBuilder(proxyUri);
            // Replacing the "http" substring turns http into ws and https into wss; a ws or wss
            // scheme is left alone.
            ub.Scheme = ub.Scheme.Replace("http", "ws");
            proxyUri = ub.Uri;
            return true;
        }

        private bool TryGetLocal(out bool local)
        {
            return TryGet("local", out local);
        }

        public string Proxy => TryGetProxy(out var proxyUri) ? proxyUri.ToString() : null;

        /// <summary>
        /// True only when no usable proxy is given and the local key is set to true.
        /// </summary>
        public bool Local => Proxy == null && TryGetLocal(out var local) && local;

        public bool Debug => Get("debug", false);

        public bool Desktop => Get("desktop", false);

        /// <summary>
        /// A desktop engine is the personal edition: it is reached directly, without SSL, at the port of its address.
        /// </summary>
        public Engine.ILocation GetNewLocation()
        {
            var location = Engine.Location.FromUri(GetServerUri());
            // A desktop location is switched to a direct connection at the port its address
            // already carries.
            if (Desktop) location.AsDirectConnectionToPersonalEdition(location.ServerUri.Port);
            return location;
        }

        private Uri GetServerUri()
        {
            return Local
                       ? Engine.Location.FromUri(new Uri("http://127.0.0.1:4848")).ServerUri
                       : Proxy != null
                           ? new Uri(Proxy)
                           : null;
        }

        public Uri GetServerHttpUri()
        {
            var ub = new UriBuilder(GetServerUri());
            // Maps wss to https and every other scheme to http, keeping the host and port.
            ub.Scheme = ub.Scheme == "wss" ? "https" : "http";
            return ub.Uri;
        }
    }
}
