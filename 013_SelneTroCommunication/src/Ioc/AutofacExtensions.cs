/*
 * Loads assemblies by file path and copies every Autofac module found in given assemblies into a
 * container builder. RegisterAssemblyModules scans the assemblies in a throwaway container,
 * resolves each matching module type there, and registers those instances on the caller's builder,
 * so modules must be constructible by Autofac alone.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Autofac.Core;
using System.Reflection;

namespace SelneTro.Communication.Ioc
{
    public static class AutofacExtensions
    {
        /// <summary>
        /// Any load failure, whatever the exception type, yields false with a null assembly instead
        /// of a throw.
        /// </summary>
        public static bool TryLoad(this AppDomain appDomain, string filename, out Assembly assembly)
        {
            AssemblyName name = new AssemblyName();
            name.CodeBase = filename;
            try
            {
                assembly = appDomain.Load(name);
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
            builder.RegisterAssemblyModules<IModule>(assemblies);
        }

        public static void RegisterAssemblyModules<TModule>(this ContainerBuilder builder, params Assembly[] assemblies) where TModule : IModule
        {
            var catalogBuilder = new ContainerBuilder();
            var type = typeof(TModule);

            // Types are filtered by assignability to TModule but always exposed as IModule, so a
            // narrower TModule selects a subset.
            catalogBuilder.RegisterAssemblyTypes(assemblies)
                .Where(type.IsAssignableFrom)
                .As<IModule>();
            using (var catalog = catalogBuilder.Build())
            {
                var modules = catalog.Resolve<IEnumerable<IModule>>();
                foreach (var module in modules)
                {
                    builder.RegisterModule(module);
                }
            }
        }
    }
}
