/*
 * Autofac module that registers every class in the executing assembly as each interface it
 * implements, using Autofac's default of a new instance per resolve.
 */
using Autofac;
using System;
using System.Reflection;

namespace Garvovex.Burn.App.Sense.IoC
{
    public class BootstrapperApplicationServerInjectionModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            if (builder == null) throw new ArgumentNullException("builder");

            // Register the classes in this Core assembly
            var myAssembly = Assembly.GetExecutingAssembly();

            builder.RegisterAssemblyTypes(myAssembly).Where(t => t.IsClass).AsImplementedInterfaces();
        }
    }

}
