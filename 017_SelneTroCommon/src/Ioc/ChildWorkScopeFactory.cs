/*
 * Opens a child lifetime scope with the given call context registered as ICallContext, so
 * components resolved inside that scope receive this exact instance.
 */
using Autofac;
using SelneTro.Common.Communication.REST.Server;

namespace SelneTro.Common.Ioc
{
    internal class ChildWorkScopeFactory : IChildWorkScopeFactory
    {
        public ILifetimeScope CreateWithCallContext(ILifetimeScope containingScope, ICallContext callContext) =>
            containingScope.BeginLifetimeScope(builder =>
                builder.Register(c => callContext).As<ICallContext>());
    }
}
