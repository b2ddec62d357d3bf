/*
 * Defines a wrapper around a list of Dp items. Its Equals compares two wrappers' lists element by
 * element with SequenceEqual, after a shortcut for when both refer to the same list instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Common.InfoCollection.Data
{
	internal sealed class DpC
	{
		public List<Dp> dps { get; set; }

		private bool Equals(DpC other)
		{
			if (dps == other.dps)
			{
				return true;
			}
			return dps.SequenceEqual(other.dps);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// No operator is overloaded, so this is reference equality and gives a fast path for
			// the same instance.
			if (this == obj)
			{
				return true;
			}
			if (obj is DpC)
			{
				DpC other = (DpC)obj;
				return Equals(other);
			}
			return false;
		}

		public override int GetHashCode()
		{
			if (dps == null)
			{
				return 0;
			}
			return dps.GetHashCode();
		}
	}
}
