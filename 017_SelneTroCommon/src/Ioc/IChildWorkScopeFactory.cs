/*
 * Creates an Autofac lifetime scope from a containing scope and a call context.
 */
using Autofac;
using SelneTro.Common.Communication.REST.Server;

namespace SelneTro.Common.Ioc
{
    public interface IChildWorkScopeFactory
    {
        ILifetimeScope CreateWithCallContext(ILifetimeScope containingScope,
            ICallContext callContext);
    }
}
