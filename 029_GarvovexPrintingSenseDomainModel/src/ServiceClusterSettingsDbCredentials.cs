/*
 * Stores the user name and password that ServiceClusterSettings.DatabaseCredentials refers to, as
 * a serializable repository record. The constructor sets both strings to empty, so they are null
 * only after a caller or deserializer assigns null. Equals and GetHashCode extend the base
 * versions with both strings.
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
	[Resource(Name = "DbCredentials", FullName = "ServiceCluster.Settings.DbCredentials")]
	public class ServiceClusterSettingsDbCredentials : AbstractRepositoryObject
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
		[DataMember(Name = "userName")]
		public string UserName { get; set; }

		[InCondensed]
		[DataMember(Name = "password")]
		public string Password { get; set; }

		public ServiceClusterSettingsDbCredentials()
		{
			ID = new Guid();
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = string.Empty;
			UserName = string.Empty;
			Password = string.Empty;
		}

		/// <summary>
		/// Each string is compared with a null guard, so null matches only null. Otherwise the
		/// ordinal, case-sensitive string comparison decides, and the chain stops at the first
		/// mismatch.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as ServiceClusterSettingsDbCredentials;
			return other != null &&
			       base.Equals(other) &&
			       (UserName != null ? UserName.Equals(other.UserName) : other.UserName == null) &&
			       (Password != null ? Password.Equals(other.Password) : other.Password == null);
		}

		public override int GetHashCode()
		{
			unchecked {
				int result = base.GetHashCode();
				result = result ^ ((UserName != null ? UserName.GetHashCode() : 0) * 397);
				// With the same 397 multiplier on both fields, a UserName and Password holding the
				// same string give equal terms that XOR to zero. Swapped values also hash alike.
				result = result ^ ((Password != null ? Password.GetHashCode() : 0) * 397);
				return result;
			}
		}
	}
}
