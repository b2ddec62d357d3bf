using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	/// <summary>
	///     ContentLibrary domain model
	/// </summary>
	[DataContract]
	[Resource(Name = "ContentLibrary", FullName = "ContentLibrary")]
	public class ContentLibrary : AbstractRepositoryObject
	{
		/// <summary>
		/// Type defaults to "Media"; Tags and References start empty so callers can add without
		/// null checks.
		/// </summary>
		public ContentLibrary()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			CustomProperties = new List<CustomPropertyValue>();
			Name = "";
			Type = "Media";
			Tags = new List<Tag>();
			References = new List<StaticContentReference>();
		}

		/// <summary>
		///     Unique identifier
		/// </summary>
		[InCondensed]
		[DataMember(Name = "id")]
		public override Guid ID { get; set; }

		/// <summary>
		///     Resource creation timestamp
		/// </summary>
		[DataMember(Name = "createdDate")]
		public override DateTime CreatedDate { get; set; }

		/// <summary>
		///     Last resource modification timestamp
		/// </summary>
		[DataMember(Name = "modifiedDate")]
		public override DateTime ModifiedDate { get; set; }

		/// <summary>
		///     Name of the modifying user
		/// </summary>
		[DataMember(Name = "modifiedByUserName")]
		public override string ModifiedByUserName { get; set; }

		/// <summary>
		///     Collection of user defined custom properties
		/// </summary>
		[DataMember(Name = "customProperties")]
		public List<CustomPropertyValue> CustomProperties { get; set; }

		/// <summary>
		///     The User that owns the ContentLibrary.
		/// </summary>
		[DataMember(Name = "owner")]
		public User Owner { get; set; }

		/// <summary>
		///     Name of the ContentLibrary
		/// </summary>
		[InCondensed]
		[DataMember(Name = "name")]
		public string Name { get; set; }

		/// <summary>
		///     Type of the ContentLibrary
		/// </summary>
		[InCondensed]
		[DataMember(Name = "type")]
		public string Type { get; set; }

		/// <summary>
		///     The Tags that is used to enable security on ContentLibrary.
		/// </summary>
		[DataMember(Name = "tags")]
		public List<Tag> Tags { get; set; }

		/// <summary>
		///     List of references to ContentLibrary resources
		/// </summary>
		[DataMember(Name = "references")]
		public List<StaticContentReference> References { get; set; }

		/// <summary>
		/// Equality uses only Name and Type over the base fields; owner, tags, references and
		/// custom properties are ignored, so libraries with different contents can compare equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			ContentLibrary a = obj as ContentLibrary;
			if(a != null && Equals((AbstractRepositoryObject) a))
			{
				if(Name == null ? a.Name == null : Name.Equals(a.Name))
				{
					if(Type == null ? a.Type == null : Type.Equals(a.Type))
					{
						return true;
					}
				}
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Hash uses the same two strings as Equals, nulls as 0, so it stays consistent with
			// equality.
			return base.GetHashCode() ^ (Name != null ? Name.GetHashCode() : 0) * 397 ^
				   (Type != null ? Type.GetHashCode() : 0) * 397;
		}
	}
}
