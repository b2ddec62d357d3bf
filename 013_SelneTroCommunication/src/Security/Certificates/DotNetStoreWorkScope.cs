/*
 * Runs a callback against a certificate store resolved from a fresh child lifetime scope. The
 * store, and anything else the scope created, is disposed when the callback returns, so the result
 * must not rely on the store staying open.
 */
using System;
using Autofac;
using System.Security.Cryptography.X509Certificates;


namespace SelneTro.Communication.Security.Certificates
{
    internal class DotNetStoreWorkScope : IDotNetStoreWorkScope
    {
        private readonly ILifetimeScope _containingScope;

        public DotNetStoreWorkScope(ILifetimeScope containingScope)
        {
            _containingScope = containingScope;
        }

        public TResult DoWork<TResult>(StoreLocation location, StoreName name, OpenFlags flags, Func<DotNetStore, TResult> func)
        {
            using (var scope = _containingScope.BeginLifetimeScope())
            {
                var dotNetStoreFac = scope.Resolve<Func<StoreLocation, StoreName, OpenFlags, DotNetStore>>();
                return func(dotNetStoreFac(location, name, flags));
            }
        }
    }
}
