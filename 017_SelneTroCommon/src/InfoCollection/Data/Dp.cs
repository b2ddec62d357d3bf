using System;

namespace SelneTro.Common.InfoCollection.Data
{
	/// <summary>
	/// One data point of the datapoints call; the property names are the JSON field names.
	/// </summary>
	internal sealed class Dp
	{
		public Guid cid { get; set; }

		public string name { get; set; }

		public string value { get; set; }

		public override bool Equals(object obj)
		{
			return obj is Dp other && cid == other.cid && name == other.name && value == other.value;
		}

		public override int GetHashCode()
		{
			return cid.GetHashCode() ^ (name?.GetHashCode() ?? 0);
		}
	}
}
