/*
 * Loads assemblies and registers the Autofac modules found in them. A throwaway container scans
 * the assemblies, builds every matching module and hands each instance to the caller's builder.
 */
using System;
using System.Reflection;
using Autofac;
using Autofac.Core;
using Autofac.Features.Scanning;

namespace SelneTro.Common.Ioc
{
    public static class AutofacExtensions
    {
        public static bool TryLoad(this AppDomain appDomain, string filename, out Assembly assembly)
        {
            try
            {
                // Loads by file path through CodeBase. Any exception is swallowed and reported as
                // false with a null assembly.
                assembly = appDomain.Load(new AssemblyName {CodeBase = filename});
                
                return true;
            }
            catch
            {
                assembly = null;

                return false;
            }
        }

        public static void RegisterAssemblyModules(this ContainerBuilder builder, params Assembly[] assemblies)
        {
            RegisterAssemblyModules<IModule>(builder, assemblies);
        }

        public static void RegisterAssemblyModules<TModule>(this ContainerBuilder builder, params Assembly[] assemblies) where TModule : IModule
        {
            var extensions = new ContainerBuilder();

            Type serviceType = typeof (TModule);

            // Types assignable to TModule are registered as IModule. Resolving the array builds
            // one instance of each, and that instance is then registered on the caller's builder
            // before the temporary container is disposed.
            extensions.RegisterAssemblyTypes(assemblies).
                Where(serviceType.IsAssignableFrom).As<IModule>();

            using (var container = extensions.Build())
            {
                foreach (var module in container.Resolve<Autofac.Core.IModule[]>())
                    builder.RegisterModule(module);
            }
        }
    }
}
