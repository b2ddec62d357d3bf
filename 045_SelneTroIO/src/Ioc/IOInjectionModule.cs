using System;
using System.Reflection;
using Autofac;

namespace SelneTro.IO.Ioc
{
    /// <summary>
    /// Registers every class of this assembly under each interface it implements.
    /// </summary>
    public class IOInjectionModule : Autofac.Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            if (builder == null)
            {
                throw new ArgumentNullException(nameof(builder));
            }

            builder.RegisterAssemblyTypes(Assembly.GetExecutingAssembly())
                .Where(t => t.IsClass && !t.IsAbstract && t.IsPublic)
                .AsImplementedInterfaces();
        }
    }
}
