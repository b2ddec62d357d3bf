using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Autofac;
using SelneTro.Communication;
using SelneTro.Communication.Communication.Header;
using SelneTro.Communication.Communication.Security;
using SelneTro.Communication.Communication.WebSocketProtocol;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Communication.Tests
{
    /// <summary>
    /// The containers for the tests, built by IoCContainer.CreateContainer. The host name file that
    /// the installer writes (host.cfg) is written first.
    /// </summary>
    public static class TestHost
    {
        private static readonly Lazy<IContainer> _container = new Lazy<IContainer>(() => Create(null));

        private static readonly Lazy<IContainer> _tlsContainer = new Lazy<IContainer>(() => Create(builder =>
            builder.Register((c, p) => new MemoryCertificateStore(p.TypedAs<StoreLocation>(), p.TypedAs<StoreName>(), p.TypedAs<OpenFlags>())).As<DotNetStore>()));

        private static IContainer Create(Action<ContainerBuilder> builderSetup)
        {
            // The SenseHome setting (App.config) is the folder the host file is read from.
            var folder = System.Configuration.ConfigurationManager.AppSettings["SenseHome"];
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "host.cfg"), Convert.ToBase64String(Encoding.UTF8.GetBytes("localhost")));
            return IoCContainer.CreateContainer(builderSetup);
        }

        /// <summary>The container as the program builds it, on the machine's certificate stores.</summary>
        public static IContainer Container => _container.Value;

        /// <summary>The same, with the certificate stores kept in memory (MemoryCertificateStore).</summary>
        public static IContainer TlsContainer => _tlsContainer.Value;

        public static IWebSocketFactory Factory => Container.Resolve<IWebSocketFactory>();

        public static TimeSpan Wait = TimeSpan.FromSeconds(20);

        /// <summary>
        /// The listening side without TLS. SecurityConfigurator only hands out the TLS one
        /// (ReceiveFromService); the plain one is made through the same internal constructor.
        /// </summary>
        public static SecurityConfiguration PlainServerConfiguration()
        {
            var ctor = typeof(SecurityConfiguration).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(IHeaderContainer), typeof(SslConnection) }, null);
            return (SecurityConfiguration)ctor.Invoke(new object[] { new HttpResponseHeaders(), SslConnection.NoSsl });
        }

        /// <summary>
        /// Starts a listener on 127.0.0.1 whose sessions echo each text message back.
        /// </summary>
        public static TcpListener StartEchoServer(IWebSocketFactory factory, SecurityConfiguration configuration, TaskCompletionSource<IServerWebSocketSession> connected,
            Func<IHttpRequestHeaders, WebSocketUpgradeValidatorResult> validator = null, TaskCompletionSource<Exception> serverError = null)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            factory.SetupListenerToAcceptWebSocketAsync(listener, configuration, session =>
            {
                session.SetupSubscription(message => session.SendAsync("echo:" + message), ex => { });
                connected?.TrySetResult(session);
            }, ex => serverError?.TrySetResult(ex), validator);
            return listener;
        }

        public static Task<IWebSocketSession> ConnectAsync(IWebSocketFactory factory, Uri uri, ClientSecurityConfiguration configuration, string appSessionName = "app1")
        {
            var tcs = new TaskCompletionSource<IWebSocketSession>();
            factory.GetWebSocketSessionAsync(uri, appSessionName, configuration, s => tcs.TrySetResult(s), ex => tcs.TrySetException(ex), false);
            return tcs.Task;
        }

        public static Task<string> ReceiveAsync(IWebSocketSession session)
        {
            var tcs = new TaskCompletionSource<string>();
            session.SetupSubscription(m => tcs.TrySetResult(m), ex => tcs.TrySetException(ex));
            return tcs.Task;
        }

        public static T Await<T>(Task<T> task)
        {
            if (!task.Wait(Wait)) throw new TimeoutException("no answer in time");
            return task.Result;
        }
    }
}
