/*
 * Autofac module that composes the common services. It first loads three other modules. It then
 * registers every type of its own assembly under its interfaces. After that it registers chosen
 * types again with explicit lifetimes and services. For a given service, Autofac resolves the
 * registration made last, so these explicit entries take over from the assembly scan.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Org.BouncyCastle.Security;
using SelneTro.Common.Communication.REST.Client;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Common.Communication.REST.Server.Monitoring;
using SelneTro.Common.Communication.Server;
using SelneTro.Common.Logging;
using SelneTro.Common.Monitoring;
using SelneTro.Common.Security;
using SelneTro.Common.Security.Certificates;
using SelneTro.Common.Security.Cryptography;
using SelneTro.Common.Security.Logging;
using SelneTro.Common.Serialization.ContractResolver;
using SelneTro.Common.Triggers;
using SelneTro.Common.Wrappers;
using SelneTro.Communication.Ioc;
using SelneTro.IO.Ioc;
using SelneTro.Logging.Ioc;
using SelneTro.Net;
using SelneTro.Net.Dns;
using SelneTro.Net.Management;

namespace SelneTro.Common.Ioc
{
    public class QVCommonInjectionModule : Module
    {
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By nature, the Injection Module will be coupled with a lot of classes..")]
        protected override void Load(ContainerBuilder builder)
        {
            // Autofac calls Load when the module is registered, and the builder it passes is
            // needed by every step below.
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.RegisterModule<IOInjectionModule>();
            builder.RegisterModule<LogInjectionModule>();
            builder.RegisterModule<CommunicationInjectionModule>();

            // Bulk scan with the default per-resolve lifetime. The explicit registrations that
            // follow come later, so they become the defaults for the same interfaces.
            builder.RegisterAssemblyTypes(typeof(QVCommonInjectionModule).Assembly)
                .AsImplementedInterfaces();

            // ExternallyOwned keeps the container from disposing these wrappers when a scope ends.
            builder.RegisterType<HttpListenerContextWrapper>().AsImplementedInterfaces().ExternallyOwned();

            builder.RegisterType<RESTEngineGlobalParameters>().AsImplementedInterfaces().SingleInstance();

            // One CallContext per lifetime scope. ChildWorkScopeFactory replaces it in child
            // scopes with the instance it is given.
            builder.RegisterType<CallContext>().As<ICallContext>().InstancePerLifetimeScope();

            builder.RegisterType<TypeResolver>().AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<DefaultContractResolverFactory>().As<IContractResolverFactory>();

            // Registered under its own concrete type only. The same holds for SecureRandom,
            // CertPackage, AsyncTrigger and the first SecretsUtilities entry below.
            builder.RegisterType<FileAdapter>().SingleInstance();

            builder.RegisterType<SecuritySetup>().AsImplementedInterfaces();
            builder.RegisterType<CryptoSupport>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<ProtectedMemoryWrapper>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<CertificatesInstalled>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<CompleteCertValidator>().AsImplementedInterfaces().SingleInstance();

            SetupNetworkTypes(builder);

            builder.RegisterType<ThreadWrapper>().AsImplementedInterfaces();
            // A single shared BouncyCastle random generator for every consumer that asks for
            // SecureRandom by type.
            builder.RegisterType<SecureRandom>().SingleInstance();
            builder.RegisterType<CipherAlgorithm>().AsImplementedInterfaces();
            builder.RegisterType<OneTimeKey>().AsImplementedInterfaces();
            builder.RegisterType<CertPackage>();
            builder.RegisterType<SecretsUtilities>();
            builder.RegisterType<OwnedDotNetCertPair>().AsImplementedInterfaces();
            // Autofac generates the OwnedDotNetCertPairFactory delegate. Each call resolves a new
            // IOwnedDotNetCertPair, and the delegate's arguments are passed to the constructor.
            builder.RegisterGeneratedFactory<OwnedDotNetCertPairFactory>(new TypedService(typeof(IOwnedDotNetCertPair)));

            builder.RegisterType<BaseRESTClient>().AsImplementedInterfaces();

            builder.RegisterType<DigestUtilitiesWrapper>().AsImplementedInterfaces();
            builder.RegisterType<LoggingChecksumAlgortihm>().AsImplementedInterfaces();
            builder.RegisterType<SetupLogFileSecurityAlgorithms>().AsImplementedInterfaces();
            builder.RegisterType<LoggingDigester>().AsImplementedInterfaces();
            builder.RegisterType<LoggingSignatureAlgortihm>().AsImplementedInterfaces();

            builder.RegisterType<RestPerformanceSession>().AsImplementedInterfaces();
            builder.RegisterType<RestPerformanceCounterPool>().As<IRestPerformanceCounterPool>().SingleInstance();

            builder.RegisterType<CommonPerformanceCounterPool>().As<ICommonPerformanceCounterPool>().SingleInstance();

            // SecretsUtilities is registered a second time, now by its interfaces, so it resolves
            // both by concrete type and by interface.
            builder.RegisterType<SecretsUtilities>().AsImplementedInterfaces();
            builder.RegisterType<HttpConnectionHandlerFactory>().As<IHttpConnectionHandlerFactory>();

            builder.RegisterType<Recorder>().AsImplementedInterfaces().SingleInstance();

            builder.RegisterType<WorkScope>().As<IWorkScope>().SingleInstance();
            builder.RegisterType<ChildWorkScopeFactory>().As<IChildWorkScopeFactory>();
            // As a singleton it is resolved from the root scope. The ILifetimeScope it receives,
            // and so the registry it updates, therefore belongs to the container itself.
            builder.RegisterType<ContainerUpdater>().As<IContainerUpdater>().SingleInstance();
            builder.RegisterType<AsyncTrigger>();
            // One per lifetime scope, so each child work scope gets its own object creator.
            builder.RegisterType<DummyObjectCreator>().As<IObjectCreator>().InstancePerLifetimeScope();

            builder.RegisterType<LogMaster>().As<ILogMaster>().SingleInstance();
            // Open generic singleton: each closed type, such as TraceLogger<SomeEnum>, gets one
            // shared instance, and so one shared set of facility switches.
            builder.RegisterGeneric(typeof(TraceLogger<>)).AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<AssemblyFactory>().AsImplementedInterfaces().SingleInstance();
        }

        /// <summary>
        /// Network and DNS helpers, all registered as singletons under their interfaces.
        /// </summary>
        private static void SetupNetworkTypes(ContainerBuilder builder)
        {
            builder.RegisterType<CompleteDnsHandler>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DnsWrapper>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DnsClient>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<NetworkInterfaceInformation>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<WindowsManagementInstrumentation>().AsImplementedInterfaces().SingleInstance();
        }
    }
}
