/*
 * Holds one custom property's text value together with a reference to its definition, as a
 * data-contract resource. The constructor fills defaults, and Equals and GetHashCode compare the
 * inherited repository fields plus Value only.
 */
using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
	/// <summary>
	///     CustomPropertyValue domain model
	/// </summary>
	[DataContract]
	[Resource(Name = "CustomPropertyValue", FullName = "CustomPropertyValue")]
	public class CustomPropertyValue : AbstractRepositoryObject
	{
		public CustomPropertyValue()
		{
			// New instances start with an empty Guid and the SQL minimum date, and Value is an
			// empty string rather than null.
			ID = default(Guid);
			CreatedDate = DateTimeUtilities.SQLMinValue;
			ModifiedDate = DateTimeUtilities.SQLMinValue;
			ModifiedByUserName = "";
			Value = "";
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
		///     The value
		/// </summary>
		[InCondensed]
		[DataMember(Name = "value")]
		public string Value { get; set; }

		/// <summary>
		///     The definition
		/// </summary>
		[DataMember(Name = "definition")]
		public CustomPropertyDefinition Definition { get; set; }

		public override bool Equals(object obj)
		{
			CustomPropertyValue a = obj as CustomPropertyValue;
			// The base comparison runs first. Definition is never compared, so two values with
			// equal text but different definitions can still be equal.
			if(a != null && Equals((AbstractRepositoryObject) a))
			{
				if(Value == null ? a.Value == null : Value.Equals(a.Value))
				{
					return true;
				}
			}

			return false;
		}

		public override int GetHashCode()
		{
			// Definition is left out here, as it is in Equals. A null Value adds 0, leaving only
			// the base hash.
			return base.GetHashCode() ^ (Value != null ? Value.GetHashCode() : 0) * 397;
		}
	}
}
