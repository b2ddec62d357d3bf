using System;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// A lock record naming the host that holds it. Equality uses the base comparison plus Hostname
    /// only.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "FailoverLock", FullName = "FailoverLock")]
    public class FailoverLock : Common.AbstractRepositoryObject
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
        /// Gets or sets the hostname.
        /// </summary>
        /// <value>
        /// The hostname.
        /// </value>
        [DataMember(Name = "hostname")]
		[InCondensed]
        public string Hostname { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="FailoverLock"/> class.
        /// </summary>
        public FailoverLock()
        {
            // The ID stays Guid.Empty until it is assigned; it is not generated here.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            // Hostname starts empty, not null, so an unassigned lock compares equal only to other
            // locks whose Hostname is empty.
            this.Hostname = string.Empty;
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
            var other = obj as FailoverLock;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // The comparison is ordinal and case-sensitive, so host names that differ only in
                // letter case give two unequal locks.
                if (Hostname != null) return Hostname.Equals(other.Hostname);
                return other.Hostname == null;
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
            // A null Hostname hashes as 0, which agrees with Equals treating two null host names
            // as equal.
            return base.GetHashCode() ^ ((Hostname != null ? Hostname.GetHashCode() : 0) * 397);
        }
        #endregion
    }//Class end
}
