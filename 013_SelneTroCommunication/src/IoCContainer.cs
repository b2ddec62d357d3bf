/*
 * Builds an Autofac container from the communication module, the modules registered by
 * InjectionModuleDiscovery, and an optional caller callback.
 */
using Autofac;
using Autofac.Builder;
using SelneTro.Communication.Ioc;

namespace SelneTro.Communication
{
    public static class IoCContainer
    {
        public static IContainer CreateContainer(
            System.Action<ContainerBuilder> builderSetup = null,
            ContainerBuildOptions options = ContainerBuildOptions.None)
        {
            var builder = new ContainerBuilder();
            
            builder.RegisterModule<CommunicationInjectionModule>();

            InjectionModuleDiscovery.AutoRegisterModules(builder);
            // The caller's setup runs last, so its registrations take precedence over earlier ones
            // for the same service under Autofac's default last-wins rule.
            if (builderSetup != null)
            {
                builderSetup(builder);
            }
            return builder.Build(options);
        }
    }
}
