using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// A named set of selected items. Equality rests on the base comparison alone, so the contents
    /// of Items are never compared.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "Selection", FullName = "Selection")]
    public class Selection : Common.AbstractRepositoryObject
    {

        #region Properties

        #region Common Properties

        #region Properties with changes

        /// <summary>
        /// Gets or sets if of the object.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember(Name = "id")]
		[InCondensed]
        public override Guid ID { get; set; }
        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>
        /// The created date.
        /// </value>
        [DataMember(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>
        /// The modified date.
        /// </value>
        [DataMember(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the name of the modified by user.
        /// </summary>
        /// <value>
        /// The name of the modified by user.
        /// </value>
        [DataMember(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }
        #endregion


        #endregion


        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        [DataMember(Name = "items")]
        public List<SelectionItem> Items { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="Selection"/> class.
        /// </summary>
        public Selection()
        {
            // The ID starts as Guid.Empty until one is assigned.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            // Items starts as an empty list, so callers can add to it without a null check.
            this.Items = new List<SelectionItem>();
        }


        #endregion

        #region EqualsObject Overrides


        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as Selection;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // Once the base comparison passes, the selections are equal whatever their Items
                // hold, even if one list is empty and the other is not.
                return true;
            }

            return false;
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // XOR with 0 leaves the base hash unchanged. This matches Equals, which also looks at
            // no field of its own.
            return base.GetHashCode() ^ (0);
        }
        #endregion
    }//Class end

    /// <summary>
    /// One entry of a Selection, pointing to an object by Type, ObjectID and ObjectName. It
    /// serializes with the full name "Selection.Item".
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "Item", FullName = "Selection.Item")]
    public class SelectionItem : Common.AbstractRepositoryObject
    {

        #region Properties

        #region Common Properties

        #region Properties with changes

        /// <summary>
        /// Gets or sets if of the object.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember(Name = "id")]
		[InCondensed]
        public override Guid ID { get; set; }
        /// <summary>
        /// Gets or sets the created date.
        /// </summary>
        /// <value>
        /// The created date.
        /// </value>
        [DataMember(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        /// <summary>
        /// Gets or sets the modified date.
        /// </summary>
        /// <value>
        /// The modified date.
        /// </value>
        [DataMember(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Gets or sets the name of the modified by user.
        /// </summary>
        /// <value>
        /// The name of the modified by user.
        /// </value>
        [DataMember(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }
        #endregion


        #endregion


        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [DataMember(Name = "type")]
        public string Type { get; set; }
        /// <summary>
        /// Gets or sets the object identifier.
        /// </summary>
        /// <value>
        /// The object identifier.
        /// </value>
        [DataMember(Name = "objectID")]
        public Guid ObjectID { get; set; }
        /// <summary>
        /// Gets or sets the name of the object.
        /// </summary>
        /// <value>
        /// The name of the object.
        /// </value>
        [DataMember(Name = "objectName")]
        public string ObjectName { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionItem"/> class.
        /// </summary>
        public SelectionItem()
        {
            // ObjectID is not set here, so it starts as Guid.Empty.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            // Type and ObjectName start empty, not null.
            this.Type = string.Empty;
            this.ObjectName = string.Empty;
        }


        #endregion

        #region EqualsObject Overrides


        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="T:System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="T:System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            var other = obj as SelectionItem;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // Type compares ordinally and case-sensitively, and a null Type matches only
                // another null one.
                if (Type != null ? !Type.Equals(other.Type) : other.Type != null) return false;
                // The same ObjectID under a different Type or ObjectName still counts as a
                // different item.
                if (!this.ObjectID.Equals(other.ObjectID)) return false;
                // ObjectName is the last field, so its result is returned directly.
                if (ObjectName != null) return ObjectName.Equals(other.ObjectName);
                return other.ObjectName == null;
            }

            return false;
        }
        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Each field hash is scaled by 397 and XORed, and null strings count as 0, which
            // matches the null handling in Equals.
            return base.GetHashCode() ^ ((Type != null ? Type.GetHashCode() : 0) * 397) ^ (this.ObjectID.GetHashCode() * 397) ^
                ((ObjectName != null ? ObjectName.GetHashCode() : 0) * 397);
        }
        #endregion
    }//Class end
}
