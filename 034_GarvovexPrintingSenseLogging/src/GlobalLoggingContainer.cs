/*
 * Builds one process-wide Autofac container from the common and logging modules when the class is
 * first used, and offers a shortcut for getting a system log from it.
 */
using System;
using Autofac;
using SelneTro.Common.Ioc;
using SelneTro.Logging;

namespace Garvovex.Printing.Sense.Logging
{
	public static class GlobalLoggingContainer
	{
		// ReSharper disable once StaticMemberInitializerReferesToMemberBelow
		public static IContainer Instance = CreateLogContainer();

		private static IContainer CreateLogContainer()
		{
			var builder = new ContainerBuilder();

			builder.RegisterModule<QVCommonInjectionModule>();
			builder.RegisterModule(new LogInjectionModule());

			try
			{
				return builder.Build();
			}
			catch (Exception e)
			{
				// No logger exists yet, so the error goes to the console. It is then rethrown,
				// which makes the type initializer fail.
				Console.WriteLine($@"Error initializing logging module: {e.Message}");
				throw;
			}
		}

		public static IQSLog GetSystemLog(Type type)
		{
			return Instance.GetSystemLog(type);
		}
	}
}
