/*
 * Holds one key/value string pair that SharedContent keeps in its MetaData list, as a serializable
 * repository record of its own. Both strings start empty, and both are marked InCondensed.
 * Equality and hashing add Key and Value to the base versions.
 */
using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	[DataContract]
	[Resource(Name = "MetaData", FullName = "SharedContent.MetaData")]
	public class SharedContentMetaData : AbstractRepositoryObject
	{
		[InCondensed]
		[DataMember(Name = "id")]
		public override Guid ID { get; set; }

		[DataMember(Name = "createdDate")]
		public override DateTime CreatedDate { get; set; }

		[DataMember(Name = "modifiedDate")]
		public override DateTime ModifiedDate { get; set; }

		[DataMember(Name = "modifiedByUserName")]
		public override string ModifiedByUserName { get; set; }

		[InCondensed]
		[DataMember(Name = "key")]
		public string Key { get; set; }

		[InCondensed]
		[DataMember(Name = "value")]
		public string Value { get; set; }

		public SharedContentMetaData()
		{
			ID = new Guid();
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = string.Empty;
			Key = string.Empty;
			Value = string.Empty;
		}

		/// <summary>
		/// Key and Value are matched with null guards and an ordinal, case-sensitive comparison, so
		/// "Color" and "color" count as different keys.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as SharedContentMetaData;
			return other != null &&
				base.Equals(other) &&
				(Key != null ? Key.Equals(other.Key) : other.Key == null) &&
				(Value != null ? Value.Equals(other.Value) : other.Value == null);
		}

		public override int GetHashCode()
		{
			unchecked {
				int result = base.GetHashCode();
				// Key and Value share the 397 multiplier, so the pair ("a", "b") hashes the same
				// as ("b", "a"). A pair whose key equals its value adds nothing beyond the base
				// hash.
				result = result ^ ((Key != null ? Key.GetHashCode() : 0) * 397);
				result = result ^ ((Value != null ? Value.GetHashCode() : 0) * 397);
				return result;
			}
		}
	}
}
