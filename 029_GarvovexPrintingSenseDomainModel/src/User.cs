/*
 * Describes a user as a data contract: identity strings, roles, attributes, status flags, custom
 * properties and tags. The constructor gives every reference member a non-null empty value, yet
 * Equals and GetHashCode still guard against null, since the public setters can store it. Equality
 * checks the base repository-object comparison, then UserId, UserDirectory and Name by ordinal,
 * case-sensitive string comparison, then the four flags. Roles, Attributes, CustomProperties and
 * Tags take no part in equality or the hash.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;



namespace Garvovex.Printing.Sense.Domain.Model
{
    [DataContract]
    [Resource(Name = "User", FullName = "User")]
    public class User : AbstractRepositoryObject
    {
        [InCondensed]
		[DataMember(Name = "id")]
		public override Guid ID { get; set; }
		[DataMember(Name = "createdDate")]
		public override DateTime CreatedDate { get; set; }
		[DataMember(Name = "modifiedDate")]
		public override DateTime ModifiedDate { get; set; }
		[DataMember(Name = "modifiedByUserName")]
		public override String ModifiedByUserName { get; set; }
		[DataMember(Name = "customProperties")]
		public List<CustomPropertyValue> CustomProperties { get; set; }
		[InCondensed]
		[DataMember(Name = "userId")]
		public String UserId { get; set; }
		[InCondensed]
		[DataMember(Name = "userDirectory")]
		public String UserDirectory { get; set; }
		[InCondensed]
		[DataMember(Name = "name")]
		public String Name { get; set; }
		[DataMember(Name = "roles")]
		public String[] Roles { get; set; }
		[DataMember(Name = "attributes")]
		public List<UserAttribute> Attributes { get; set; }
		[DataMember(Name = "inactive")]
		public Boolean Inactive { get; set; }
		[DataMember(Name = "removedExternally")]
		public Boolean RemovedExternally { get; set; }
		[DataMember(Name = "blacklisted")]
		public Boolean Blacklisted { get; set; }
		[DataMember(Name = "deleteProhibited")]
		public Boolean DeleteProhibited { get; set; }
		[DataMember(Name = "tags")]
		public List<Tag> Tags { get; set; }
		
        public User()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			CustomProperties = new List<CustomPropertyValue>();
			UserId = "";
			UserDirectory = "";
			Name = "";
			// Roles is an empty array rather than null, so code can iterate it on a new user
			// without a null check.
			Roles = new string[0];
			Attributes = new List<UserAttribute>();
			Inactive = false;
			RemovedExternally = false;
			Blacklisted = false;
			DeleteProhibited = false;
			Tags = new List<Tag>();
		}
		
        public override bool Equals(object obj)
			{
				var other = obj as User;
				if (other != null && Equals((AbstractRepositoryObject)other))
				{
					// Null on one side matches only null on the other. string.Equals is ordinal
					// here, so Admin and admin differ. Every nested if must pass for true to be
					// returned.
					if (UserId == null ? other.UserId == null : UserId.Equals(other.UserId))
					if (UserDirectory == null ? other.UserDirectory == null : UserDirectory.Equals(other.UserDirectory))
					if (Name == null ? other.Name == null : Name.Equals(other.Name))
					if (Inactive.Equals(other.Inactive))
					if (RemovedExternally.Equals(other.RemovedExternally))
					if (Blacklisted.Equals(other.Blacklisted))
					if (DeleteProhibited.Equals(other.DeleteProhibited))
					{ return true; }
				}
				return false;
			}
			
		public override int GetHashCode()
			{
				unchecked
				{
					var result = base.GetHashCode();
					// A null string adds 0 rather than throwing. Each flag adds 397 when true and
					// 0 when false, because a bool hashes to 1 or 0. So Inactive and Blacklisted
					// both true cancel each other out (397 ^ 397 = 0).
					result = result ^ (UserId != null ? UserId.GetHashCode() : 0) * 397;
					result = result ^ (UserDirectory != null ? UserDirectory.GetHashCode() : 0) * 397;
					result = result ^ (Name != null ? Name.GetHashCode() : 0) * 397;
					result = result ^ Inactive.GetHashCode() * 397;
					result = result ^ RemovedExternally.GetHashCode() * 397;
					result = result ^ Blacklisted.GetHashCode() * 397;
					result = result ^ DeleteProhibited.GetHashCode() * 397;
					return result;
				}
			}
    }
}
