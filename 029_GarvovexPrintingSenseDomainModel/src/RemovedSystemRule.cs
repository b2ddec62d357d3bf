using System;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// A record of a removed system rule, identified by SeedId and Version. Both fields take part
    /// in equality.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "RemovedSystemRule", FullName = "RemovedSystemRule")]
    public class RemovedSystemRule : Common.AbstractRepositoryObject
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
        /// Gets or sets the seed identifier.
        /// </summary>
        /// <value>
        /// The seed identifier.
        /// </value>
        [DataMember(Name = "seedId")]
        public Guid SeedId { get; set; }
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>
        /// The version.
        /// </value>
        [DataMember(Name = "version")]
        public Int32 Version { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="RemovedSystemRule"/> class.
        /// </summary>
        public RemovedSystemRule()
        {
            // SeedId and Version are not set here, so they start as Guid.Empty and 0.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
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
            var other = obj as RemovedSystemRule;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // A record matches only with the same SeedId and the same Version. The same seed
                // at another version counts as a different record.
                if (!this.SeedId.Equals(other.SeedId)) return false;
                if (this.Version.Equals(other.Version))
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
            // Both terms are scaled by the same 397, so if SeedId and Version happen to hash
            // alike, they cancel to 0. Equality is still decided by Equals.
            return base.GetHashCode() ^ ((this.SeedId.GetHashCode() * 397) ^ (this.Version.GetHashCode() * 397));
        }
        #endregion
    }//Class end
}
