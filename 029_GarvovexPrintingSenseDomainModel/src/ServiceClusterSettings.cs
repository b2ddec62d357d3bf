/*
 * Holds the persistence settings of a service cluster: two enums set by the caller, plus nested
 * database credentials and shared persistence properties, each itself a repository record. The
 * Resource FullName "ServiceCluster.Settings" follows the ServiceCluster.Settings property that
 * holds this object. The constructor creates both nested objects but leaves the enums at their
 * zero default. Equality and hashing look at the two enums on top of the base versions.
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
	[Resource(Name = "Settings", FullName = "ServiceCluster.Settings")]
	public class ServiceClusterSettings : AbstractRepositoryObject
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
		[DataMember(Name = "persistenceType")]
		public PersistenceTypeEnum PersistenceType { get; set; }

		[InCondensed]
		[DataMember(Name = "persistenceMode")]
		public PersistenceModeEnum PersistenceMode { get; set; }

		[DataMember(Name = "databaseCredentials")]
		public ServiceClusterSettingsDbCredentials DatabaseCredentials { get; set; }

		[DataMember(Name = "sharedPersistenceProperties")]
		public ServiceClusterSettingsSharedPersistenceProperties SharedPersistenceProperties { get; set; }

		public ServiceClusterSettings()
		{
			ID = new Guid();
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = string.Empty;
			DatabaseCredentials = new ServiceClusterSettingsDbCredentials();
			SharedPersistenceProperties = new ServiceClusterSettingsSharedPersistenceProperties();
		}

		/// <summary>
		/// DatabaseCredentials and SharedPersistenceProperties take no part, so settings that
		/// differ only in credentials or folder properties compare equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ServiceClusterSettings;
			return other != null &&
			       base.Equals(other) &&
			       PersistenceType.Equals(other.PersistenceType) &&
			       PersistenceMode.Equals(other.PersistenceMode);
		}

		public override int GetHashCode()
		{
			unchecked {
				int result = base.GetHashCode();
				result = result ^ (PersistenceType.GetHashCode() * 397);
				// Both enums use the same multiplier and XOR ignores order, so swapping the values
				// of PersistenceType and PersistenceMode gives the same hash. When the two terms
				// are equal they cancel, and the base hash is returned unchanged. Equals still
				// tells those cases apart.
				result = result ^ (PersistenceMode.GetHashCode() * 397);
				return result;
			}
		}
	}
}
