/*
 * Describes a web extension library record with an owning User, a name, description, image, custom
 * properties and tags, serialized under the DataMember names. Equality and hashing cover the base
 * repository-object comparison plus Name, Description and Image only. Owner, CustomProperties and
 * Tags are ignored, so two libraries with different owners can compare equal.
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
    [Resource(Name = "WebExtensionLibrary", FullName = "WebExtensionLibrary")]
    public class WebExtensionLibrary : AbstractRepositoryObject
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
		[DataMember(Name = "owner")]
		public User Owner { get; set; }
		[InCondensed]
		[DataMember(Name = "name")]
		public String Name { get; set; }
		[InCondensed]
		[DataMember(Name = "description")]
		public String Description { get; set; }
		[DataMember(Name = "tags")]
		public List<Tag> Tags { get; set; }
		[InCondensed]
		[DataMember(Name = "image")]
		public String Image { get; set; }
		
        /// <summary>
        /// Owner is not set here and stays null on a new instance. The strings and the lists start
        /// empty.
        /// </summary>
        public WebExtensionLibrary()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			CustomProperties = new List<CustomPropertyValue>();
			Name = "";
			Description = "";
			Tags = new List<Tag>();
			Image = "";
		}
		
        public override bool Equals(object obj)
			{
				var other = obj as WebExtensionLibrary;
				if (other != null && Equals((AbstractRepositoryObject)other))
				{
					// Each string must be null on both sides or equal by ordinal comparison. The
					// nested ifs return true only if all three checks pass.
					if (Name == null ? other.Name == null : Name.Equals(other.Name))
					if (Description == null ? other.Description == null : Description.Equals(other.Description))
					if (Image == null ? other.Image == null : Image.Equals(other.Image))
					{ return true; }
				}
				return false;
			}
			
		public override int GetHashCode()
			{
				unchecked
				{
					var result = base.GetHashCode();
					// Null strings add 0. Because every field uses the multiplier 397, equal Name
					// and Description values cancel: with both set to Docs, only Image and the
					// base hash remain.
					result = result ^ (Name != null ? Name.GetHashCode() : 0) * 397;
					result = result ^ (Description != null ? Description.GetHashCode() : 0) * 397;
					result = result ^ (Image != null ? Image.GetHashCode() : 0) * 397;
					return result;
				}
			}
    }
}
