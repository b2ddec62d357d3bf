using System;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// A setting for one host, stored as a Key and Value pair. Key, Value and HostName all take
    /// part in equality.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "LocalConfig", FullName = "LocalConfig")]
    public class LocalConfig : Common.AbstractRepositoryObject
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
        /// Gets or sets the key.
        /// </summary>
        /// <value>
        /// The key.
        /// </value>
        [DataMember(Name = "key")]
		[InCondensed]
        public string Key { get; set; }
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [DataMember(Name = "value")]
		[InCondensed]
        public string Value { get; set; }
        /// <summary>
        /// Gets or sets the name of the host.
        /// </summary>
        /// <value>
        /// The name of the host.
        /// </value>
        [DataMember(Name = "hostName")]
		[InCondensed]
        public string HostName { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalConfig"/> class.
        /// </summary>
        public LocalConfig()
        {
            // The ID starts as Guid.Empty until a caller assigns one.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            this.Key = string.Empty;
            this.Value = string.Empty;
            // An empty HostName is just another value to Equals, which compares it like any other
            // string.
            this.HostName = string.Empty;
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
            var other = obj as LocalConfig;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // The comparison is ordinal and case-sensitive, so keys that differ only in letter
                // case are different settings.
                if (Key != null ? !Key.Equals(other.Key) : other.Key != null) return false;
                if (Value != null ? !Value.Equals(other.Value) : other.Value != null) return false;
                // HostName is the last field, so its result is returned directly; a null HostName
                // matches only another null one.
                if (HostName != null) return HostName.Equals(other.HostName);
                return other.HostName == null;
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
            // Key, Value and HostName are each scaled by 397 and XORed. If Key and Value hold the
            // same string, their terms cancel, which still keeps hashing consistent with Equals.
            return base.GetHashCode() ^ ((Key != null ? Key.GetHashCode() : 0) * 397) ^ ((Value != null ? Value.GetHashCode() : 0) * 397) ^ ((HostName != null ? HostName.GetHashCode() : 0) * 397);
        }
        #endregion
    }//Class end
}
