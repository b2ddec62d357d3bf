using System;
using Autofac;
using Autofac.Builder;
using SelneTro.Common.Ioc;
using SelneTro.Communication.Ioc;
using SelneTro.IO.Ioc;
using SelneTro.Logging.Ioc;

namespace SelneTro.Common
{
    public static class IoCContainer
    {
        /// <summary>
        /// Creates a default container built from assembly-scanning for injectable components.
        /// It registers the default IO-, logging- and common-components (*.SelneTro.*).
        /// </summary>
        public static IContainer CreateContainer(Action<ContainerBuilder> builderSetup = null,
            ContainerBuildOptions options = ContainerBuildOptions.None)
        {
            var extensions = new ContainerBuilder();
            extensions.RegisterModule<IOInjectionModule>();
            extensions.RegisterModule<LogInjectionModule>();
            extensions.RegisterModule<QVCommonInjectionModule>();
            // Modules found by scanning are registered after the built-in ones; Autofac lets later
            // registrations win, so they can override defaults.
            InjectionModuleDiscovery.AutoRegisterModules(extensions);

            if (builderSetup != null)
                builderSetup(extensions);

            return extensions.Build(options);
        }
    }
}
