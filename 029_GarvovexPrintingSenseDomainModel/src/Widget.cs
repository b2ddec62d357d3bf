/*
 * Describes a widget as a data contract: descriptive strings, a Released flag, metadata, asset
 * names, and references to its owning User, its WebExtensionLibrary and its WebExtensionType.
 * Equals chains the base repository-object comparison with eleven scalar checks. GetHashCode folds
 * the same eleven members into the base hash, so the two stay consistent. Owner, Library,
 * ExtensionType, Assets, CustomProperties and Tags are outside both.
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
    [Resource(Name = "Widget", FullName = "Widget")]
    public class Widget : AbstractRepositoryObject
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
		[DataMember(Name = "tags")]
		public List<Tag> Tags { get; set; }
		[DataMember(Name = "assets")]
		public String[] Assets { get; set; }
		[InCondensed]
		[DataMember(Name = "description")]
		public String Description { get; set; }
		[InCondensed]
		[DataMember(Name = "version")]
		public String Version { get; set; }
		[DataMember(Name = "author")]
		public String Author { get; set; }
		/// <summary>
		/// Library and ExtensionType hold whole objects, not ids. They are serialized as nested
		/// objects and are not compared by Equals.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "library")]
		public WebExtensionLibrary Library { get; set; }
		[DataMember(Name = "contact")]
		public String Contact { get; set; }
		[DataMember(Name = "contributors")]
		public String Contributors { get; set; }
		[InCondensed]
		[DataMember(Name = "extensionType")]
		public WebExtensionType ExtensionType { get; set; }
		[DataMember(Name = "predecessor")]
		public String Predecessor { get; set; }
		[InCondensed]
		[DataMember(Name = "externalId")]
		public String ExternalId { get; set; }
		[InCondensed]
		[DataMember(Name = "image")]
		public String Image { get; set; }
		[InCondensed]
		[DataMember(Name = "released")]
		public Boolean Released { get; set; }
		[DataMember(Name = "metaData")]
		public String MetaData { get; set; }
		
        /// <summary>
        /// Owner, Library and ExtensionType are left null. Every string starts empty, Assets starts
        /// as an empty array, and Released starts false. A widget read back through a data contract
        /// serializer skips this constructor, so any member missing from the data stays null
        /// instead of taking these defaults.
        /// </summary>
        public Widget()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			CustomProperties = new List<CustomPropertyValue>();
			Name = "";
			Tags = new List<Tag>();
			Assets = new string[0];
			Description = "";
			Version = "";
			Author = "";
			Contact = "";
			Contributors = "";
			Predecessor = "";
			ExternalId = "";
			Image = "";
			Released = false;
			MetaData = "";
		}
		
        public override bool Equals(object obj)
			{
				var other = obj as Widget;
				if (other != null && Equals((AbstractRepositoryObject)other))
				{
					// Strings match only when both are null or equal by ordinal, case-sensitive
					// comparison. Released is compared as a bool. The nested ifs stop at the first
					// mismatch and fall through to return false.
					if (Name == null ? other.Name == null : Name.Equals(other.Name))
					if (Description == null ? other.Description == null : Description.Equals(other.Description))
					if (Version == null ? other.Version == null : Version.Equals(other.Version))
					if (Author == null ? other.Author == null : Author.Equals(other.Author))
					if (Contact == null ? other.Contact == null : Contact.Equals(other.Contact))
					if (Contributors == null ? other.Contributors == null : Contributors.Equals(other.Contributors))
					if (Predecessor == null ? other.Predecessor == null : Predecessor.Equals(other.Predecessor))
					if (ExternalId == null ? other.ExternalId == null : ExternalId.Equals(other.ExternalId))
					if (Image == null ? other.Image == null : Image.Equals(other.Image))
					if (Released.Equals(other.Released))
					if (MetaData == null ? other.MetaData == null : MetaData.Equals(other.MetaData))
					{ return true; }
				}
				return false;
			}
			
		public override int GetHashCode()
			{
				unchecked
				{
					var result = base.GetHashCode();
					// Null strings add 0, and Released adds 397 when true. Because every field
					// shares one multiplier, the hash ignores which field holds a value. A widget
					// with Author A and an empty Contact hashes the same as one with an empty
					// Author and Contact A, though Equals tells them apart.
					result = result ^ (Name != null ? Name.GetHashCode() : 0) * 397;
					result = result ^ (Description != null ? Description.GetHashCode() : 0) * 397;
					result = result ^ (Version != null ? Version.GetHashCode() : 0) * 397;
					result = result ^ (Author != null ? Author.GetHashCode() : 0) * 397;
					result = result ^ (Contact != null ? Contact.GetHashCode() : 0) * 397;
					result = result ^ (Contributors != null ? Contributors.GetHashCode() : 0) * 397;
					result = result ^ (Predecessor != null ? Predecessor.GetHashCode() : 0) * 397;
					result = result ^ (ExternalId != null ? ExternalId.GetHashCode() : 0) * 397;
					result = result ^ (Image != null ? Image.GetHashCode() : 0) * 397;
					result = result ^ Released.GetHashCode() * 397;
					result = result ^ (MetaData != null ? MetaData.GetHashCode() : 0) * 397;
					return result;
				}
			}
    }
}
