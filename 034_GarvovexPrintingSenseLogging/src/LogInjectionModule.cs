/*
 * Registers the IO and shared logging modules, then this assembly's classes. HttpLogEngine is
 * registered as one shared instance, every other class under the interfaces it implements, and
 * PrintingLoggingConfiguration explicitly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Autofac;
using Garvovex.Printing.Sense.Logging.Http;
using SelneTro.IO.Ioc;

namespace Garvovex.Printing.Sense.Logging
{
	public class LogInjectionModule : Autofac.Module
	{
		protected override void Load(ContainerBuilder builder)
		{
			if (builder == null)
			{
				throw new ArgumentNullException(nameof(builder));
			}

			builder.RegisterModule<IOInjectionModule>();
			builder.RegisterModule<global::SelneTro.Logging.Ioc.LogInjectionModule>();

			var singletons = new List<Type>
			                 {
			                 	typeof(HttpLogEngine),
			                 };

			// HttpLogEngine is left out of the second scan. It is therefore registered only as its
			// own type, and one instance is shared by all resolutions.
			var assembly = Assembly.GetExecutingAssembly();
			builder.RegisterAssemblyTypes(assembly)
				.Where(singletons.Contains)
				.SingleInstance();

			builder.RegisterAssemblyTypes(assembly)
				.Where(t => t.IsClass && !singletons.Contains(t))
				.AsImplementedInterfaces();

			builder.RegisterType<PrintingLoggingConfiguration>().AsImplementedInterfaces();
		}
	}
}
