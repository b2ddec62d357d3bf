/*
 * Groups one event's info points with invariant points under a shared container id and namespace.
 * The full constructor copies the caller's points only when they are non-null and have a non-empty
 * value, and it copies every invariant point without filtering. For example, the points ("A","x"),
 * ("B","") and null leave only A in InfoPoints.
 */
using System;
using System.Collections.Generic;

namespace SelneTro.Common.InfoCollection
{
	internal class InfopointContainer
	{
		public Guid ContainerId { get; private set; }

		public string InfoPointNameSpace { get; private set; }

		public List<Infopoint> InfoPoints { get; private set; }

		public List<Infopoint> InvariantInfoPoints { get; private set; }

		/// <summary>
		/// Both lists start empty, so the full constructor only has to add to them.
		/// </summary>
		internal InfopointContainer(Guid containerId)
		{
			ContainerId = containerId;
			InfoPoints = new List<Infopoint>();
			InvariantInfoPoints = new List<Infopoint>();
		}

		internal InfopointContainer(string infoPointNameSpace, Guid containerId, IEnumerable<Infopoint> invariantInfoPoints, params Infopoint[] infoPoints)
			: this(containerId)
		{
			InfoPointNameSpace = infoPointNameSpace;
			Infopoint[] array = infoPoints;
			foreach (Infopoint infopoint in array)
			{
				if (infopoint != null && !string.IsNullOrEmpty(infopoint.Value))
				{
					InfoPoints.Add(infopoint);
				}
			}
			foreach (Infopoint invariantInfoPoint in invariantInfoPoints)
			{
				InvariantInfoPoints.Add(invariantInfoPoint);
			}
		}
	}
}
