/*
 * Adds registrations to a scope's registry after the container is built: a fresh ContainerBuilder
 * is filled by the caller's action and then applied to the held scope with Update.
 */
using Autofac;

namespace SelneTro.Common.Ioc
{
    internal class ContainerUpdater : IContainerUpdater
    {
        private readonly ILifetimeScope _scope;

        public ContainerUpdater(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public void UpdateContainer(System.Action<ContainerBuilder> updateAction)
        {
            var builder = new ContainerBuilder();
            updateAction(builder);
            builder.Update(_scope.ComponentRegistry);
        }
    }
}
