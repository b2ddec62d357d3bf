/*
 * Turns an InfopointContainer into a DpC whose list holds the event points first and the invariant
 * points after them. Each Dp gets the container id, the point's value, and a name formed as
 * namespace + "." + point name. For example, namespace "Logging" and point "Level" give
 * "Logging.Level".
 */
using System.Collections.Generic;
using System.Linq;
using SelneTro.Common.InfoCollection.Data;

namespace SelneTro.Common.InfoCollection
{
	internal static class InfopointConverter
	{
		private const string INFOPOINT_SEPARATOR = ".";

		internal static DpC Convert(this InfopointContainer container)
		{
			List<Dp> dps = container.InfoPoints.Convert(container);
			dps.AddRange(container.InvariantInfoPoints.Convert(container));
			return new DpC
			{
				dps = dps
			};
		}

		private static List<Dp> Convert(this IEnumerable<Infopoint> infoPoints, InfopointContainer container)
		{
			return infoPoints.Select((Infopoint infoPoint) => infoPoint.Convert(container)).ToList();
		}

		private static Dp Convert(this Infopoint infoPoint, InfopointContainer container)
		{
			return new Dp
			{
				cid = container.ContainerId,
				name = container.InfoPointNameSpace + "." + infoPoint.Name,
				value = infoPoint.Value
			};
		}
	}
}
