/*
 * Discovers Autofac modules and registers the communication types. AutoRegisterModules scans the
 * .dll and .exe files next to the executing assembly, loads them through a temporary AppDomain,
 * keeps those marked with IoCAutoRegisterAttribute and has Autofac register every module they
 * contain. CommunicationInjectionModule first registers each type of its own assembly against its
 * interfaces, then registers chosen types again with explicit lifetimes; in Autofac the later
 * registration of a service wins by default, so these decide the lifetime that is resolved.
 */
using Autofac;
using Org.BouncyCastle.Security;
using SelneTro.Communication.Communication.Engine;
using SelneTro.Communication.Communication.Header;
using SelneTro.Communication.Communication.Security;
using SelneTro.Communication.Communication.Tcp;
using SelneTro.Communication.Communication.WebSocketProtocol;
using SelneTro.Communication.Log;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using SecurityConfigurator = SelneTro.Communication.Communication.Security.SecurityConfigurator;

namespace SelneTro.Communication.Ioc
{
  public static class InjectionModuleDiscovery
  {
    public static void AutoRegisterModules(ContainerBuilder builder)
    {
      builder.RegisterAssemblyModules(GetAssemblies());
    }

    private static Assembly[] GetAssemblies()
    {
      var domain = AppDomain.CreateDomain("typeResolve");
      Assembly assembly = null;
      // The query runs one file at a time inside ToArray, so the shared assembly variable still
      // holds the assembly loaded for the current file when the Where and the final Select read
      // it.
      var assemblies = GetAssemblyFilenames()
        .Select(fn => domain.TryLoad(fn, out assembly))
        .Where(success => success && assembly.GetCustomAttributes(typeof(IoCAutoRegisterAttribute), false).Any())
        .Select(f => assembly).ToArray();
      // Unloaded only after ToArray has built the result.
      AppDomain.Unload(domain);
      return assemblies;
    }

    private static IEnumerable<string> GetAssemblyFilenames()
    {
      var assemblyLocation = Assembly.GetExecutingAssembly().Location;
      // Without a location on disk no files are scanned and no modules get registered.
      if (string.IsNullOrEmpty(assemblyLocation))
      {
        return new string[0];
      }

      var codeDirectory = new System.IO.FileInfo(assemblyLocation).Directory;
      if (codeDirectory == null)
      {
        return new string[0];
      }
      
      var directoryPath = codeDirectory.FullName;
      // Union drops any path listed twice.
      return Directory.EnumerateFiles(directoryPath, "*.dll").Union(Directory.EnumerateFiles(directoryPath, "*.exe"));
    }
  }

  /// <summary>
  /// Marks an assembly whose Autofac modules AutoRegisterModules should register.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly)]
  public sealed class IoCAutoRegisterAttribute : Attribute
  {
  }

  public class CommunicationInjectionModule : Autofac.Module
  {
    /// <summary>
    /// The load method for Autofac.
    /// </summary>
    /// <param name="builder">The container builder</param>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability",
      "CA1506:AvoidExcessiveClassCoupling",
      Justification = "By nature, the Injection Module will be coupled with a lot of classes..")]
    protected override void Load(ContainerBuilder builder)
    {
      if (builder == null)
      {
        throw new ArgumentNullException("builder");
      }

      // Default registration of every type in this assembly, with a new instance per resolve; the
      // lines below override it for selected types.
      builder.RegisterAssemblyTypes(typeof(CommunicationInjectionModule).Assembly).AsImplementedInterfaces();
      
      builder.RegisterType<CommLogManager>().AsImplementedInterfaces().SingleInstance();
      builder.RegisterType<CertSetup>().AsImplementedInterfaces().SingleInstance();
      builder.RegisterType<SecureRandomUtil>().AsImplementedInterfaces().SingleInstance();
      // Registered as its own class, so it can be resolved by concrete type as well as through the
      // interfaces registered above.
      builder.RegisterType<CommandLineExecutor>();
      builder.RegisterType<CertUtil>().SingleInstance();
      builder.RegisterType<DotNetStoreWorkScope>().AsImplementedInterfaces();

        builder.RegisterType<CertValidator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<DnsHandler>().AsImplementedInterfaces().SingleInstance();
        // SecureRandom comes from BouncyCastle, not this assembly, so it needs its own
        // registration, here as one shared instance.
        builder.RegisterType<SecureRandom>().SingleInstance();
        builder.RegisterType<CertContainer>().AsImplementedInterfaces();
        builder.RegisterType<OwnedDotNetCert>().AsImplementedInterfaces();
        builder.RegisterType<DotNetStore>();
        builder.RegisterType<OwnedDotNetCertFactory>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<Pkcs12StoreWrapper>();

        builder.RegisterType<HttpHeaderParser>().AsImplementedInterfaces().SingleInstance();
        // Open generic: each closed TcpClientWrapperFactory<T> is built on demand and exposed
        // through its interfaces.
        builder.RegisterGeneric(typeof(TcpClientWrapperFactory<>)).AsImplementedInterfaces();

        builder.RegisterType<WebSocketFactory>().AsImplementedInterfaces().SingleInstance();
        // One WebSocketHandler and one StreamFactory per lifetime scope, while the single-instance
        // types are shared container-wide.
        builder.RegisterType<WebSocketHandler>().AsImplementedInterfaces().InstancePerLifetimeScope();
        builder.RegisterType<StreamFactory>().AsImplementedInterfaces().InstancePerLifetimeScope();
        builder.RegisterType<SecurityConfigurator>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<EnvironmentWrapper>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<EngineConnectivity>().AsImplementedInterfaces().SingleInstance();
    }
  }
}
