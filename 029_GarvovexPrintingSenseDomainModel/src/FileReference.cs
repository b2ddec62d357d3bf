using System;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// A reference to a file at Location, with its Size, Hash, sync direction and file type. All
    /// five fields take part in equality.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "FileReference", FullName = "FileReference")]
    public class FileReference : Common.AbstractRepositoryObject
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
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        [DataMember(Name = "location")]
		[InCondensed]
        public string Location { get; set; }
        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>
        /// The size.
        /// </value>
        [DataMember(Name = "size")]
		[InCondensed]
        public long Size { get; set; }
        /// <summary>
        /// Gets or sets the hash.
        /// </summary>
        /// <value>
        /// The hash.
        /// </value>
        [DataMember(Name = "hash")]
		[InCondensed]
        public string Hash { get; set; }
        /// <summary>
        /// Gets or sets the type of the sync.
        /// </summary>
        /// <value>
        /// The type of the sync.
        /// </value>
        [DataMember(Name = "syncDirection")]
        public SyncDirectionEnum SyncDirection { get; set; }

        /// <summary>
        /// Gets or sets the type of the file.
        /// </summary>
        /// <value>
        /// The type of the file.
        /// </value>
        [DataMember(Name = "fileType")]
		[InCondensed]
        public FileTypeEnum FileType { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="FileReference"/> class.
        /// </summary>
        public FileReference()
        {
            // The ID is Guid.Empty here; a new reference has no identity until one is assigned.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            this.Location = string.Empty;
            // -1 marks a size that has not been set yet. It cannot collide with a real file
            // length, which is never negative, and 0 stays free for empty files.
            this.Size = -1;
            this.Hash = string.Empty;
            // New references sync both ways unless a caller narrows the direction. FileType is
            // left at its enum default.
            this.SyncDirection = SyncDirectionEnum.BiDirectional;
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
            var other = obj as FileReference;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // Location and Hash compare ordinally. A reference with an empty Hash is not equal
                // to one with a null Hash.
                if (Location != null ? !Location.Equals(other.Location) : other.Location != null) return false;
                // Size is compared as a value, so a reference still at -1 never equals one whose
                // size has been filled in.
                if (!this.Size.Equals(other.Size)) return false;
                if (Hash != null ? !Hash.Equals(other.Hash) : other.Hash != null) return false;
                if (!this.SyncDirection.Equals(other.SyncDirection)) return false;
                if (this.FileType.Equals(other.FileType))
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
            // Each term is scaled by 397 and XORed in. Equal objects always give equal hashes,
            // even though unrelated references may collide.
            return base.GetHashCode() ^ ((Location != null ? Location.GetHashCode() : 0) * 397) ^ (this.Size.GetHashCode() * 397) ^
                ((Hash != null ? Hash.GetHashCode() : 0) * 397) ^ (this.SyncDirection.GetHashCode() * 397) ^ (this.FileType.GetHashCode() * 397);
        }
        #endregion
    }//Class end
}
