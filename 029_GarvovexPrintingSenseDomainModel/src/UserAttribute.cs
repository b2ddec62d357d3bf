/*
 * Holds one typed attribute of a user, made of an AttributeType, an AttributeValue and an
 * ExternalId, and is kept in the Attributes list of User, as its Resource FullName path shows.
 * Equality requires the base repository-object comparison plus exact, case-sensitive matches of
 * all three strings, with null matching only null.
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
    [Resource(Name = "Attribute", FullName = "User.Attribute")]
    public class UserAttribute : AbstractRepositoryObject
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
		[DataMember(Name = "attributeType")]
		public String AttributeType { get; set; }
		[DataMember(Name = "attributeValue")]
		public String AttributeValue { get; set; }
		[DataMember(Name = "externalId")]
		public String ExternalId { get; set; }
		
        public UserAttribute()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			// A new attribute is typed Group unless the caller sets another type. The value and
			// the external id start empty.
			AttributeType = "Group";
			AttributeValue = "";
			ExternalId = "";
		}
		
        public override bool Equals(object obj)
			{
				var other = obj as UserAttribute;
				if (other != null && Equals((AbstractRepositoryObject)other))
				{
					if (AttributeType == null ? other.AttributeType == null : AttributeType.Equals(other.AttributeType))
					if (AttributeValue == null ? other.AttributeValue == null : AttributeValue.Equals(other.AttributeValue))
					if (ExternalId == null ? other.ExternalId == null : ExternalId.Equals(other.ExternalId))
					{ return true; }
				}
				return false;
			}
			
		public override int GetHashCode()
			{
				unchecked
				{
					var result = base.GetHashCode();
					// All three strings share the multiplier 397, so swapping AttributeValue and
					// ExternalId gives the same hash. Equal terms also cancel: with AttributeType
					// and AttributeValue both x, only ExternalId and the base hash remain in the
					// result.
					result = result ^ (AttributeType != null ? AttributeType.GetHashCode() : 0) * 397;
					result = result ^ (AttributeValue != null ? AttributeValue.GetHashCode() : 0) * 397;
					result = result ^ (ExternalId != null ? ExternalId.GetHashCode() : 0) * 397;
					return result;
				}
			}
    }
}
