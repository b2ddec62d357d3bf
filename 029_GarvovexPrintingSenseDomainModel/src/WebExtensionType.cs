/*
 * Names a kind of web extension by a Name and a Description, both marked InCondensed alongside ID.
 * Equality is the base repository-object comparison plus ordinal, case-sensitive matches of
 * Description and Name, with null equal only to null.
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
    [Resource(Name = "WebExtensionType", FullName = "WebExtensionType")]
    public class WebExtensionType : AbstractRepositoryObject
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
		[InCondensed]
		[DataMember(Name = "description")]
		public String Description { get; set; }
		[InCondensed]
		[DataMember(Name = "name")]
		public String Name { get; set; }
		
        public WebExtensionType()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			// Both strings start empty rather than null.
			Description = "";
			Name = "";
		}
		
        public override bool Equals(object obj)
			{
				var other = obj as WebExtensionType;
				if (other != null && Equals((AbstractRepositoryObject)other))
				{
					if (Description == null ? other.Description == null : Description.Equals(other.Description))
					if (Name == null ? other.Name == null : Name.Equals(other.Name))
					{ return true; }
				}
				return false;
			}
			
		public override int GetHashCode()
			{
				unchecked
				{
					var result = base.GetHashCode();
					// When Description and Name are both empty strings, as the constructor leaves
					// them, the two equal terms XOR to zero and the hash equals the base hash. Any
					// two equal strings cancel the same way.
					result = result ^ (Description != null ? Description.GetHashCode() : 0) * 397;
					result = result ^ (Name != null ? Name.GetHashCode() : 0) * 397;
					return result;
				}
			}
    }
}
