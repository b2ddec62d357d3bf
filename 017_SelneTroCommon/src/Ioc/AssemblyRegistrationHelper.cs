/*
 * Registers the types of a given assembly with an Autofac builder, picking each type's lifetime
 * from marker attributes. Four separate scans run over the same assembly. The first three each
 * take the types carrying one attribute and give them a single instance, one instance per lifetime
 * scope, or external ownership. The last takes classes with none of the three attributes and
 * leaves them at Autofac's default lifetime. Every scan exposes types only under the interfaces
 * they implement.
 */
using System;
using System.Linq;
using System.Reflection;
using Autofac;
using SelneTro.Common.Ioc.Attributes;

namespace SelneTro.Common.Ioc
{
    public static class AssemblyRegistrationHelper
    {
        public static void RegisterWith(this Assembly assemblyToRegister, ContainerBuilder builder)
        {
            builder.RegisterAssemblyTypes(assemblyToRegister)
                .Where(IsSingleton)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterAssemblyTypes(assemblyToRegister)
                .Where(IsInstancePerLifetime)
                .AsImplementedInterfaces()
                .InstancePerLifetimeScope();

            builder.RegisterAssemblyTypes(assemblyToRegister)
                .Where(IsExternallyOwned)
                .AsImplementedInterfaces()
                .ExternallyOwned();

            // Classes without any marker get Autofac's default, a new instance on each resolve,
            // and are not resolvable by their concrete type.
            builder.RegisterAssemblyTypes(assemblyToRegister)
                .Where(t => t.IsClass && !IsSingleton(t) && !IsInstancePerLifetime(t) && !IsExternallyOwned(t))
                .AsImplementedInterfaces();
        }

        /// <summary>
        /// Passing false for inherit means an attribute placed only on a base class does not count
        /// for a derived type.
        /// </summary>
        private static bool HasIoc(this Type typeToCheck, Type ioCAttributeType) => typeToCheck.GetCustomAttributes(ioCAttributeType, false).Any();

        private static bool IsExternallyOwned(Type type) => HasIoc(type, typeof(IoCExternallyOwnedAttribute));

        private static bool IsSingleton(Type type) => HasIoc(type, typeof(IoCSingletonAttribute));

        private static bool IsInstancePerLifetime(Type type) => HasIoc(type, typeof(IoCInstancePerLifetimeAttribute));
    }
}
