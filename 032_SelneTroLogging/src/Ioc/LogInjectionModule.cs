/*
 * Configures Autofac for this assembly. It first pulls in the IO module's registrations, then
 * registers QSLogManager as one shared instance per container, and registers the other classes
 * here by the interfaces they implement.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autofac;
using SelneTro.IO.Ioc;

namespace SelneTro.Logging.Ioc
{
    public class LogInjectionModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException("builder");
            }

            var assembly = Assembly.GetExecutingAssembly();
            var singletons = new List<Type>
            {
                typeof (QSLogManager)
            };

            builder.RegisterModule<IOInjectionModule>();
            // The second scan below leaves out types in the singletons list, so they are
            // registered only once, as shared instances.
            builder.RegisterAssemblyTypes(assembly)
                .Where(singletons.Contains)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterAssemblyTypes(assembly)
                .Where(t => t.IsClass && !singletons.Contains(t))
                .AsImplementedInterfaces();
        }
    }
}
