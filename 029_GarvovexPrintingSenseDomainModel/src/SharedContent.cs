/*
 * Describes an item of shared content: its Name, Type, Description and Uri strings, an Owner user,
 * and lists of custom property values, tags, static content references and key/value
 * SharedContentMetaData entries. The constructor gives every string an empty value and every list
 * a new empty instance, while Owner stays null. Equals and GetHashCode build on the base versions
 * with the four strings only. The Owner and the four lists never affect equality.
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
	[Resource(Name = "SharedContent", FullName = "SharedContent")]
	public class SharedContent : AbstractRepositoryObject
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

		[DataMember(Name = "customProperties")]
		public List<CustomPropertyValue> CustomProperties { get; set; }

		[DataMember(Name = "owner")]
		public User Owner { get; set; }

		[InCondensed]
		[DataMember(Name = "name")]
		public string Name { get; set; }

		[InCondensed]
		[DataMember(Name = "type")]
		public string Type { get; set; }

		[InCondensed]
		[DataMember(Name = "description")]
		public string Description { get; set; }

		[InCondensed]
		[DataMember(Name = "uri")]
		public string Uri { get; set; }

		[DataMember(Name = "tags")]
		public List<Tag> Tags { get; set; }

		[DataMember(Name = "references")]
		public List<StaticContentReference> References { get; set; }

		/// <summary>
		/// MetaData is the only list marked InCondensed, and each of its entries is a separate
		/// SharedContentMetaData repository record.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "metaData")]
		public List<SharedContentMetaData> MetaData { get; set; }

		public SharedContent()
		{
			ID = new Guid();
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = string.Empty;
			// Lists start empty rather than null, so they can be added to right away; a caller or
			// deserializer can still set them to null.
			CustomProperties = new List<CustomPropertyValue>();
			Name = string.Empty;
			Type = string.Empty;
			Description = string.Empty;
			Uri = string.Empty;
			Tags = new List<Tag>();
			References = new List<StaticContentReference>();
			MetaData = new List<SharedContentMetaData>();
		}

		/// <summary>
		/// Two items that differ only in owner, tags, references, metadata or custom properties
		/// compare equal and hash alike. This matters when instances are kept in a HashSet or used
		/// as dictionary keys.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as SharedContent;
			return other != null &&
				base.Equals(other) &&
				(Name != null ? Name.Equals(other.Name) : other.Name == null) &&
				(Type != null ? Type.Equals(other.Type) : other.Type == null) &&
				(Description != null ? Description.Equals(other.Description) : other.Description == null) &&
				(Uri != null ? Uri.Equals(other.Uri) : other.Uri == null);
		}

		public override int GetHashCode()
		{
			unchecked {
				int result = base.GetHashCode();
				// Each string adds its hash times 397, or 0 when null. An item whose four strings
				// are all null therefore hashes exactly like its base.
				result = result ^ ((Name != null ? Name.GetHashCode() : 0) * 397);
				result = result ^ ((Type != null ? Type.GetHashCode() : 0) * 397);
				result = result ^ ((Description != null ? Description.GetHashCode() : 0) * 397);
				result = result ^ ((Uri != null ? Uri.GetHashCode() : 0) * 397);
				return result;
			}
		}
	}
}
