using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace Engine.Navigator.SelneTro.SDK.Rendering
{
    /// <summary>
    /// Ports and certificates the rendering manager and the WebSocket proxy start with.
    /// </summary>
    public static class Utils
    {
        private const string ClientAuthentication = "1.3.6.1.5.5.7.3.2";
        private const string ServerAuthentication = "1.3.6.1.5.5.7.3.1";

        /// <summary>
        /// The first port from firstPort to lastPort that can be bound on 127.0.0.1, or -1 when all are taken.
        /// </summary>
        public static int GetFirstLocalOpenPort(int firstPort, int lastPort)
        {
            for (var port = firstPort; port <= lastPort; port++)
            {
                var listener = new TcpListener(IPAddress.Loopback, port);
                try
                {
                    listener.Start();
                    return port;
                }
                catch (SocketException)
                {
                }
                finally
                {
                    listener.Stop();
                }
            }
            return -1;
        }

        /// <summary>
        /// The current user's valid client-authentication certificate with a private key, or null.
        /// </summary>
        public static X509Certificate2 GetGarvovexClientCertificate()
        {
            return FindCertificate(StoreLocation.CurrentUser, ClientAuthentication, c => true);
        }

        /// <summary>
        /// The machine's valid server-authentication certificate with a private key issued by the given issuer, or null.
        /// </summary>
        public static X509Certificate2 GetGarvovexServerCertificate(string issuer)
        {
            return FindCertificate(StoreLocation.LocalMachine, ServerAuthentication, c => string.Equals(c.Issuer, issuer, StringComparison.Ordinal));
        }

        private static X509Certificate2 FindCertificate(StoreLocation location, string usage, Func<X509Certificate2, bool> match)
        {
            var store = new X509Store(StoreName.My, location);
            try
            {
                store.Open(OpenFlags.ReadOnly);
                return store.Certificates.Find(X509FindType.FindByTimeValid, DateTime.Now, false)
                    .OfType<X509Certificate2>()
                    .FirstOrDefault(c => c.HasPrivateKey && match(c) &&
                        c.Extensions.OfType<X509EnhancedKeyUsageExtension>().Any(e => e.EnhancedKeyUsages.OfType<System.Security.Cryptography.Oid>().Any(o => o.Value == usage)));
            }
            finally
            {
                store.Close();
            }
        }
    }
}
