/*
 * Groups the folder paths, database host and two port numbers of a cluster's shared persistence,
 * which is reached through ServiceClusterSettings.SharedPersistenceProperties. All nine own
 * properties are serialized under camel-case names. The seven string members are also marked
 * InCondensed, while the two ints are not. The constructor sets every string to empty and leaves
 * both ports at 0. Equals and GetHashCode use every own property, so any changed folder, host or
 * port makes two instances unequal.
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
	[Resource(Name = "SharedPersistenceProperties", FullName = "ServiceCluster.Settings.SharedPersistenceProperties")]
	public class ServiceClusterSettingsSharedPersistenceProperties : AbstractRepositoryObject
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
		[DataMember(Name = "rootFolder")]
		public string RootFolder { get; set; }

		[InCondensed]
		[DataMember(Name = "appFolder")]
		public string AppFolder { get; set; }

		[InCondensed]
		[DataMember(Name = "staticContentRootFolder")]
		public string StaticContentRootFolder { get; set; }

		[InCondensed]
		[DataMember(Name = "connector32RootFolder")]
		public string Connector32RootFolder { get; set; }

		[InCondensed]
		[DataMember(Name = "connector64RootFolder")]
		public string Connector64RootFolder { get; set; }

		[InCondensed]
		[DataMember(Name = "archivedLogsRootFolder")]
		public string ArchivedLogsRootFolder { get; set; }

		[InCondensed]
		[DataMember(Name = "databaseHost")]
		public string DatabaseHost { get; set; }

		/// <summary>
		/// DatabasePort and SSLPort are plain ints with no range check, and a new instance carries
		/// 0 in both.
		/// </summary>
		[DataMember(Name = "databasePort")]
		public int DatabasePort { get; set; }

		[DataMember(Name = "sSLPort")]
		public int SSLPort { get; set; }

		public ServiceClusterSettingsSharedPersistenceProperties()
		{
			ID = new Guid();
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = string.Empty;
			RootFolder = string.Empty;
			AppFolder = string.Empty;
			StaticContentRootFolder = string.Empty;
			Connector32RootFolder = string.Empty;
			Connector64RootFolder = string.Empty;
			ArchivedLogsRootFolder = string.Empty;
			DatabaseHost = string.Empty;
		}

		/// <summary>
		/// Strings are compared in declaration order with null guards: null equals only null,
		/// otherwise the comparison is ordinal and case-sensitive. The two ports are compared as
		/// ints last, and the &amp;&amp; chain stops at the first mismatch.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ServiceClusterSettingsSharedPersistenceProperties;
			return other != null &&
				base.Equals(other) &&
				(RootFolder != null ? RootFolder.Equals(other.RootFolder) : other.RootFolder == null) &&
				(AppFolder != null ? AppFolder.Equals(other.AppFolder) : other.AppFolder == null) &&
				(StaticContentRootFolder != null ? StaticContentRootFolder.Equals(other.StaticContentRootFolder) : other.StaticContentRootFolder == null) &&
				(Connector32RootFolder != null ? Connector32RootFolder.Equals(other.Connector32RootFolder) : other.Connector32RootFolder == null) &&
				(Connector64RootFolder != null ? Connector64RootFolder.Equals(other.Connector64RootFolder) : other.Connector64RootFolder == null) &&
				(ArchivedLogsRootFolder != null ? ArchivedLogsRootFolder.Equals(other.ArchivedLogsRootFolder) : other.ArchivedLogsRootFolder == null) &&
				(DatabaseHost != null ? DatabaseHost.Equals(other.DatabaseHost) : other.DatabaseHost == null) &&
				DatabasePort.Equals(other.DatabasePort) &&
				SSLPort.Equals(other.SSLPort);
		}

		public override int GetHashCode()
		{
			unchecked {
				// Each of the nine terms is multiplied by 397 and XORed in. unchecked lets large
				// string hashes wrap: a hash of 10,000,000 times 397 gives 3,970,000,000, which
				// wraps to -324,967,296 rather than throwing.
				int result = base.GetHashCode();
				result = result ^ ((RootFolder != null ? RootFolder.GetHashCode() : 0) * 397);
				result = result ^ ((AppFolder != null ? AppFolder.GetHashCode() : 0) * 397);
				result = result ^ ((StaticContentRootFolder != null ? StaticContentRootFolder.GetHashCode() : 0) * 397);
				result = result ^ ((Connector32RootFolder != null ? Connector32RootFolder.GetHashCode() : 0) * 397);
				result = result ^ ((Connector64RootFolder != null ? Connector64RootFolder.GetHashCode() : 0) * 397);
				result = result ^ ((ArchivedLogsRootFolder != null ? ArchivedLogsRootFolder.GetHashCode() : 0) * 397);
				result = result ^ ((DatabaseHost != null ? DatabaseHost.GetHashCode() : 0) * 397);
				result = result ^ (DatabasePort.GetHashCode() * 397);
				// Every term shares the multiplier, so equal values cancel. With DatabasePort and
				// SSLPort both 1000, each adds 397,000 and the two XORs undo each other, so those
				// ports leave no trace in the hash. Equal hashes for unequal objects are
				// permitted, and Equals makes the final call.
				result = result ^ (SSLPort.GetHashCode() * 397);
				return result;
			}
		}
	}
}
