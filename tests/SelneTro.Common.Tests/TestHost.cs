/*
 * Hosts a test REST service on a loopback port inside the common container, with in-memory
 * certificates and key memory that works without ProtectedMemory. The container is built with
 * three overrides. Then the log path is set, a root and a client certificate are made and stored
 * for lookup, and a free port is found before the engine starts. HostCollection makes xUnit build
 * one TestHost for all classes in the 'Host' collection and dispose of it after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Autofac;
using SelneTro.Common.Security.Cryptography;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Common.Logging;
using SelneTro.Logging;
using SelneTro.Common.Security.Certificates;
using SelneTro.Communication.Security.Certificates;
using Xunit;

namespace SelneTro.Common.Tests
{
    public interface IGreetingService
    {
        /// <summary>
        /// The URI template binds {name} from the path, so greeting/world calls Greet('world').
        /// </summary>
        [RESTMethod(ID = "5b1f3c1e-2a39-4e37-9a53-5b6c4b1d0a01", Method = HTTPMethod.Get, URITemplate = "greeting/{name}")]
        string Greet(string name);

        /// <summary>
        /// Returns a Task, and the task's result becomes the response body.
        /// </summary>
        [RESTMethod(ID = "5b1f3c1e-2a39-4e37-9a53-5b6c4b1d0a02", Method = HTTPMethod.Get, URITemplate = "letters/{name}")]
        Task<int> CountLetters(string name);
    }

    public class GreetingService : IGreetingService
    {
        /// <summary>
        /// Marks Greet for the audit activity log; CountLetters has no such attribute.
        /// </summary>
        [RESTMethodLogging(AuditActivityLog = true)]
        public string Greet(string name) => "hello " + name;

        public Task<int> CountLetters(string name) => Task.Run(() => name.Length);
    }

    /// <summary>
    /// Certificates found by type in memory instead of the machine's stores (Mono's stores keep no
    /// private keys); every certificate found counts as valid.
    /// </summary>
    public class MemoryCertValidator : ICertValidator
    {
        public readonly Dictionary<CertType, DotNetCert> Certs = new Dictionary<CertType, DotNetCert>();

        /// <summary>
        /// Returns the stored certificate of the given type, or an empty list when none is stored.
        /// </summary>
        public IList<DotNetCert> FindAllGarvovexCerts(CertType type) => Certs.Where(c => c.Key == type).Select(c => c.Value).ToList();

        public bool IsValidQvCert(IDotNetCert cert, CertType expectedType) => true;

        public bool IsValidQvCert(IDotNetCert signingCert, IDotNetCert cert, CertType expectedType) => true;
    }

    /// <summary>
    /// Mono has no ProtectedMemory (it throws PlatformNotSupportedException): keys stay as they are.
    /// </summary>
    public class PlainMemory : IProtectedMemory
    {
        public void Protect(byte[] userData, MemoryProtectionScope scope)
        {
        }

        public void Unprotect(byte[] encryptedData, MemoryProtectionScope scope)
        {
        }

        /// <summary>
        /// Runs the action directly, since there is nothing to unprotect.
        /// </summary>
        public void SafeUnprotect(byte[] encryptedData, MemoryProtectionScope scope, Action trustedAction) => trustedAction();

        /// <summary>
        /// Zeros the whole buffer.
        /// </summary>
        public void EraseMem(byte[] bytesInMem) => Array.Clear(bytesInMem, 0, bytesInMem.Length);
    }

    /// <summary>
    /// The common container with a test REST service, a root and a client certificate made by
    /// CertCreator, and a REST engine serving the service on a free loopback port.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public readonly MemoryCertValidator Certs = new MemoryCertValidator();
        public readonly IContainer Container;
        public readonly IRESTEngine Engine;
        public readonly int Port;
        public readonly IDotNetCert Root, Client;
        /// <summary>
        /// A unique directory under the temp folder for each host, so separate runs never share log
        /// files; Dispose deletes it.
        /// </summary>
        public readonly string LogPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "selnetro-common-tests", Guid.NewGuid().ToString("N"));

        public TestHost()
        {
            // The registrations added here replace the defaults for the greeting service,
            // certificate validation and protected memory.
            Container = IoCContainer.CreateContainer(builder =>
            {
                builder.RegisterType<GreetingService>().As<IGreetingService>();
                builder.RegisterInstance(Certs).As<ICertValidator>();
                builder.RegisterType<PlainMemory>().As<IProtectedMemory>();
            });
            Container.Resolve<IQSLogManager>().SetLogFilePath(LogPath);
            var newCreator = Container.Resolve<Func<CertType, string, ICertCreator>>();
            // The root is created with a null argument, and then the client certificate; each is
            // stored under its type so FindAllGarvovexCerts can return it.
            Root = new DotNetCert(newCreator(CertType.Root, "Test").CreateRootCertificate(null).MicrosoftCertificate);
            Certs.Certs[CertType.Root] = (DotNetCert)Root;
            Client = new DotNetCert(newCreator(CertType.Client, "client.test").CreateCertificate().MicrosoftCertificate);
            Certs.Certs[CertType.Client] = (DotNetCert)Client;

            // Port 0 lets the system pick a free port, and the listener is stopped so the engine
            // can bind that same port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Engine = Container.Resolve<IRESTEngineFactory>().Create("api", Port, "test", false);
            // Maps the service's templates with an empty prefix, so they sit directly under /api/.
            Engine.Configuration.Routes.Map<IGreetingService>("");
            Engine.Activate();
        }

        /// <summary>
        /// The trailing slash keeps /api/ when relative paths are resolved: greeting/x becomes
        /// /api/greeting/x.
        /// </summary>
        public Uri BaseUri => new Uri($"http://127.0.0.1:{Port}/api/");

        public void Dispose()
        {
            // The engine stops before the container it came from is disposed, and the log
            // directory is removed last.
            Engine.Deactivate();
            Container.Dispose();
            System.IO.Directory.Delete(LogPath, true);
        }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<TestHost>
    {
    }
}
