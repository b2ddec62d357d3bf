using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	/// <summary>
	///     CustomPropertyDefinition domain model
	/// </summary>
	[DataContract]
	[Resource(Name = "CustomPropertyDefinition", FullName = "CustomPropertyDefinition")]
	public class CustomPropertyDefinition : AbstractRepositoryObject
	{
		/// <summary>
		/// ValueType defaults to "Text"; both arrays start empty rather than null, so they can be
		/// enumerated at once.
		/// </summary>
		public CustomPropertyDefinition()
		{
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			Name = "";
			ValueType = "Text";
			ChoiceValues = new string[0];
			ObjectTypes = new string[0];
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
		///     The name
		/// </summary>
		[InCondensed]
		[DataMember(Name = "name")]
		public string Name { get; set; }

		/// <summary>
		///     Type of the value.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "valueType")]
		public string ValueType { get; set; }

		/// <summary>
		///     List of choices if it has the type Choice.
		/// </summary>
		[InCondensed]
		[DataMember(Name = "choiceValues")]
		public string[] ChoiceValues { get; set; }

		/// <summary>
		///     List of object types the custom property can be applied to
		/// </summary>
		[DataMember(Name = "objectTypes")]
		public string[] ObjectTypes { get; set; }

		/// <summary>
		/// ChoiceValues and ObjectTypes are not compared, so definitions that differ only in
		/// allowed choices or targets count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			CustomPropertyDefinition a = obj as CustomPropertyDefinition;
			if(a != null && Equals((AbstractRepositoryObject) a))
			{
				if(Name == null ? a.Name == null : Name.Equals(a.Name))
				{
					if(ValueType == null ? a.ValueType == null : ValueType.Equals(a.ValueType))
					{
						return true;
					}
				}
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Limited to Name and ValueType, matching the fields Equals checks.
			return base.GetHashCode() ^ (Name != null ? Name.GetHashCode() : 0) * 397 ^
				   (ValueType != null ? ValueType.GetHashCode() : 0) * 397;
		}
	}
}
