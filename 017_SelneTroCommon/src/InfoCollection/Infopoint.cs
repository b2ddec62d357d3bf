/*
 * Defines an immutable name/value pair that compares by value. The name must be non-empty, while a
 * null value is stored as an empty string. That lets Equals and GetHashCode use both fields
 * without null checks; for example, ("Level", null) equals ("Level", "").
 */
using System;

namespace SelneTro.Common.InfoCollection
{
	public class Infopoint
	{
		public string Name { get; private set; }

		public string Value { get; private set; }

		public Infopoint(string name, string value)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException("Cannot be null or empty", "name");
			}
			Value = (value ?? string.Empty);
			Name = name;
		}

		protected bool Equals(Infopoint other)
		{
			return string.Equals(Name, other.Name) && string.Equals(Value, other.Value);
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			if (this == obj)
			{
				return true;
			}
			Infopoint infopoint = obj as Infopoint;
			return infopoint != null && Equals(infopoint);
		}

		public override int GetHashCode()
		{
			// Multiplying by the prime 397 before the XOR keeps pairs with swapped name and value
			// from hashing alike.
			return (Name.GetHashCode() * 397) ^ Value.GetHashCode();
		}
	}
}
