/*
 * Resolves the log manager from an Autofac container and returns a printing system-services logger
 * keyed by the caller's type.
 */
using System;
using Autofac;
using SelneTro.Logging;

namespace Garvovex.Printing.Sense.Logging
{
	public static class ContainerExtensions
	{
		public static IQSLog GetSystemLog(this IContainer container, Type declaringType)
		{
			return container.Resolve<IQSLogManager>()
				.GetLogger(Facility.SystemServicesPrinting, declaringType);
		}
	}
}
