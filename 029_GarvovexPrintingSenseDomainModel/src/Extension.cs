using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// A repository record for an extension, serialized under fixed field names. Equality adds only
    /// Name to the base comparison, so two extensions with different owners, tags, references or
    /// custom properties still compare equal.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "Extension", FullName = "Extension")]
    public class Extension : Common.AbstractRepositoryObject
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

        /// <summary>
        /// Gets or sets the custom properties.
        /// </summary>
        /// <value>
        /// The custom properties.
        /// </value>
        [DataMember(Name = "customProperties")]
        public List<CustomPropertyValue> CustomProperties { get; set; }

        #endregion



        /// <summary>
        /// Gets or sets the owner.
        /// </summary>
        /// <value>
        /// The owner.
        /// </value>
        [DataMember(Name = "owner")]
        public User Owner { get; set; }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember(Name = "name")]
		[InCondensed]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the tags.
        /// </summary>
        /// <value>
        /// The tags.
        /// </value>
        [DataMember(Name = "tags")]
        public List<Tag> Tags { get; set; }
        /// <summary>
        /// Gets or sets the references.
        /// </summary>
        /// <value>
        /// The references.
        /// </value>
        [DataMember(Name = "references")]
        public List<StaticContentReference> References { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="Extension"/> class.
        /// </summary>
        public Extension()
        {
            // new Guid() is Guid.Empty, not a fresh identifier; the object keeps the empty ID
            // until something assigns one.
            this.ID = new Guid();
            // Both dates start at the SQL minimum value rather than DateTime.MinValue, so an
            // unsaved object still carries a date the database side can hold.
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            // Collections start empty rather than null, so callers can add to them at once without
            // a null check.
            this.CustomProperties = new List<CustomPropertyValue>();
            this.Name = string.Empty;
            this.Tags = new List<Tag>();
            this.References = new List<StaticContentReference>();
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
            var other = obj as Extension;

            // A null argument or an object of another type is never equal, so the cast result is
            // tested before any field is read.
            if (other == null) return false;

            if (base.Equals(other))
            {
                // Name uses ordinal, case-sensitive string equality; a null Name equals only
                // another null Name.
                if (Name != null) return Name.Equals(other.Name);
                return other.Name == null;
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
            // Name is multiplied by 397 before the XOR so its bits spread away from the base hash;
            // a null Name contributes 0.
            return base.GetHashCode() ^ ((Name != null ? Name.GetHashCode() : 0) * 397);
        }
        #endregion
    }//Class end
}
