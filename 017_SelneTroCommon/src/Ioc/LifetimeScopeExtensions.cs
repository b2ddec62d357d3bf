/*
 * Opens a child Autofac lifetime scope and initializes its ICallContextInitializer with the given
 * call context before returning it. Services resolved from the scope afterwards can then see that
 * context, and the caller is responsible for disposing the scope.
 */
using Autofac;
using SelneTro.Common.Communication.REST.Server;

namespace SelneTro.Common.Ioc
{
	public static class LifetimeScopeExtensions
	{
		public static ILifetimeScope BeginLifetimeScopeSetCallContext(this ILifetimeScope containingScope, ICallContext callContext)
		{
			ILifetimeScope lifetimeScope = containingScope.BeginLifetimeScope();
			lifetimeScope.Resolve<ICallContextInitializer>().Initialize(callContext);
			return lifetimeScope;
		}
	}
}
