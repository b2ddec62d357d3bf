/*
 * Exposes a shared five-minute interval, created anew each time the property is read.
 */
using System;

namespace SelneTro.Common
{
	public static class CommonConfig
	{
		public static TimeSpan AccessTypeRequestInterval => TimeSpan.FromMinutes(5.0);
	}
}
