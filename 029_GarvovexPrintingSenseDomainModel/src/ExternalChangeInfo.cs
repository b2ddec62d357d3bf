using System;
using System.Runtime.Serialization;

using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// A notice that an object of ObjectType, identified by ObjectID, changed in an engine
    /// identified by EngineID and EngineType. Every one of these fields takes part in equality.
    /// </summary>
    [DataContract]
    [Attributes.Resource(Name = "ExternalChangeInfo", FullName = "ExternalChangeInfo")]
    public class ExternalChangeInfo : Common.AbstractRepositoryObject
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
        /// Gets or sets the type of the change.
        /// </summary>
        /// <value>
        /// The type of the change.
        /// </value>
        [DataMember(Name = "changeType")]
        public ChangeType ChangeType { get; set; }
        /// <summary>
        /// Gets or sets the type of the object.
        /// </summary>
        /// <value>
        /// The type of the object.
        /// </value>
        [DataMember(Name = "objectType")]
        public string ObjectType { get; set; }
        /// <summary>
        /// Gets or sets the object identifier.
        /// </summary>
        /// <value>
        /// The object identifier.
        /// </value>
        [DataMember(Name = "objectID")]
        public Guid ObjectID { get; set; }
        /// <summary>
        /// Gets or sets the engine identifier.
        /// </summary>
        /// <value>
        /// The engine identifier.
        /// </value>
        [DataMember(Name = "engineID")]
        public string EngineID { get; set; }
        /// <summary>
        /// Gets or sets the type of the engine.
        /// </summary>
        /// <value>
        /// The type of the engine.
        /// </value>
        [DataMember(Name = "engineType")]
        public string EngineType { get; set; }
        #endregion


        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="ExternalChangeInfo"/> class.
        /// </summary>
        public ExternalChangeInfo()
        {
            // ChangeType and ObjectID are not set here, so they keep their type defaults: the
            // enum's zero value and Guid.Empty.
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = string.Empty;
            // Strings start empty rather than null, so equality and hashing see "" unless a caller
            // sets null on purpose.
            this.ObjectType = string.Empty;
            this.EngineID = string.Empty;
            this.EngineType = string.Empty;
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
            var other = obj as ExternalChangeInfo;

            if (other == null) return false;

            if (base.Equals(other))
            {
                // Fields are compared in declaration order and the first mismatch returns false;
                // only a match on EngineType returns true.
                if (this.ChangeType.Equals(other.ChangeType))
                {
                    // The null test comes first so a null ObjectType matches only another null one
                    // and never throws.
                    if (ObjectType != null ? !ObjectType.Equals(other.ObjectType) : other.ObjectType != null) return false;
                    if (!this.ObjectID.Equals(other.ObjectID)) return false;
                    if (EngineID != null ? !EngineID.Equals(other.EngineID) : other.EngineID != null) return false;
                    if (EngineType != null ? EngineType.Equals(other.EngineType) : other.EngineType == null)
                        return true;
                }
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
            // Every field is multiplied by the same 397 before the XOR, so two fields holding
            // equal hashes cancel each other out. Hashes can therefore collide, but equal objects
            // still always hash alike.
            return base.GetHashCode() ^ ((this.ChangeType.GetHashCode() * 397) ^ ((ObjectType != null ? ObjectType.GetHashCode() : 0) * 397) ^ (this.ObjectID.GetHashCode() * 397) ^
                ((EngineID != null ? EngineID.GetHashCode() : 0) * 397) ^ ((EngineType != null ? EngineType.GetHashCode() : 0) * 397));
        }
        #endregion
    }//Class end
}
