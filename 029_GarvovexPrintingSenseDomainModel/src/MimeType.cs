using System;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// A MIME type mapping. Mime, Extensions and AdditionalHeaders are each stored as one string,
    /// and all four fields take part in equality.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "MimeType", FullName = "MimeType")]
    public class MimeType : Common.AbstractRepositoryObject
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
        /// Gets or sets the MIME.
        /// </summary>
        /// <value>
        /// The MIME.
        /// </value>
        [DataMember(Name = "mime")]
		[InCondensed]
        public string Mime { get; set; }
        /// <summary>
        /// Gets or sets the extensions.
        /// </summary>
        /// <value>
        /// The extensions.
        /// </value>
        [DataMember(Name = "extensions")]
		[InCondensed]
        public string Extensions { get; set; }
        /// <summary>
        /// Gets or sets the additional headers.
        /// </summary>
        /// <value>
        /// The additional headers.
        /// </value>
        [DataMember(Name = "additionalHeaders")]
		[InCondensed]
        public string AdditionalHeaders { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="MimeType"/> is binary.
        /// </summary>
        /// <value>
        ///   <c>true</c> if binary; otherwise, <c>false</c>.
        /// </value>
        [DataMember(Name = "binary")]
		[InCondensed]
        public bool Binary { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="MimeType"/> class.
        /// </summary>
        public MimeType()
        {
            // The ID starts as Guid.Empty until one is assigned.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            this.Mime = string.Empty;
            // Extensions is one string rather than a list, so it compares as a whole string. The
            // same entries written in another order or with other spacing are not equal.
            this.Extensions = string.Empty;
            this.AdditionalHeaders = string.Empty;
            // A new MIME type defaults to non-binary.
            this.Binary = false;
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
            var other = obj as MimeType;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // Each string compares ordinally and case-sensitively, and null matches only null.
                // The first mismatch returns false.
                if (Mime != null ? !Mime.Equals(other.Mime) : other.Mime != null) return false;
                if (Extensions != null ? !Extensions.Equals(other.Extensions) : other.Extensions != null) return false;
                if (AdditionalHeaders != null ? !AdditionalHeaders.Equals(other.AdditionalHeaders) : other.AdditionalHeaders != null) return false;
                // Binary is checked last, and only a match there returns true.
                if (this.Binary.Equals(other.Binary))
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
            // Binary.GetHashCode() is 1 for true and 0 for false. Scaled by 397, it adds either
            // 397 or 0 to the XOR.
            return base.GetHashCode() ^ ((Mime != null ? Mime.GetHashCode() : 0) * 397) ^ ((Extensions != null ? Extensions.GetHashCode() : 0) * 397) ^
                ((AdditionalHeaders != null ? AdditionalHeaders.GetHashCode() : 0) * 397) ^ (this.Binary.GetHashCode() * 397);
        }
        #endregion
    }//Class end
}
