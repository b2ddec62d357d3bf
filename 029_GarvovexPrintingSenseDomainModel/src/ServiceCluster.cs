/*
 * Models a named service cluster as a serializable repository record that owns one
 * ServiceClusterSettings object. The constructor gives Name an empty string and Settings a fresh
 * settings object, so a new cluster starts with neither one null. Equality and hashing extend the
 * base ones with Name only.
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
	[Resource(Name = "ServiceCluster", FullName = "ServiceCluster")]
	public class ServiceCluster : AbstractRepositoryObject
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
		[DataMember(Name = "name")]
		public string Name { get; set; }

		[DataMember(Name = "settings")]
		public ServiceClusterSettings Settings { get; set; }

		public ServiceCluster()
		{
			ID = new Guid();
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = string.Empty;
			Name = string.Empty;
			Settings = new ServiceClusterSettings();
		}

		/// <summary>
		/// Settings is left out, so two clusters with the same base state and Name count as equal
		/// even when their settings differ. A null Name equals only another null Name; otherwise
		/// the string comparison is ordinal and case-sensitive.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ServiceCluster;
			return other != null &&
			       base.Equals(other) &&
			       (Name != null ? Name.Equals(other.Name) : other.Name == null);
		}

		public override int GetHashCode()
		{
			unchecked {
				int result = base.GetHashCode();
				// A null Name adds 0 and leaves the base hash as it is, which matches Equals,
				// where two null Names are equal.
				result = result ^ ((Name != null ? Name.GetHashCode() : 0) * 397);
				return result;
			}
		}
	}
}
