/*
 * Autofac module that registers the shared Ioc module, then the classes of two assemblies, the
 * executing one and the one that declares IFileSystemManager, under their interfaces.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Reflection;
using Garvovex.Burn.Common.Interfaces;
using SelneTro.Common.Ioc;

namespace Garvovex.Burn.Common.Sense.Ioc
{
    public class BootstrapperCommonInjectionModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            if (builder == null) throw new ArgumentNullException("builder");

            // Register the classes in this Core assembly
            var currentAssembly = Assembly.GetExecutingAssembly();
            var fileSystemAssembly = Assembly.GetAssembly(typeof(IFileSystemManager));

            builder.RegisterModule<QVCommonInjectionModule>();

            // Types in this list are registered as single instances; the list holds only
            // IsolatedStorageManager.
            var singletons = new List<Type>
            {
                typeof(IsolatedStorageManager)
            };
            
            Register(builder, currentAssembly, singletons);
            Register(builder, fileSystemAssembly, singletons);
        }

        void Register(ContainerBuilder builder, Assembly assembly, IList<Type> singletons)
        {
            // Each assembly is scanned twice. Listed types become SingleInstance and every other
            // class gets a new instance per resolve, and the second filter excludes the listed
            // types so they are not registered again with the other lifetime.
            builder.RegisterAssemblyTypes(assembly).Where(singletons.Contains).AsImplementedInterfaces().SingleInstance();
            builder.RegisterAssemblyTypes(assembly).Where(t => t.IsClass && !singletons.Contains(t)).AsImplementedInterfaces();
        }
    }
}
