/*
 * Holds one App.Internal record as a data-contract object whose serialized member names are the
 * camelCase strings on each DataMember. The constructor fills every string with an empty string,
 * sets the dates to DateTimeUtilities.SQLMinValue and Size to -1, so only App starts out null.
 * Equals first checks the type and the base comparison, then compares the engine-object fields and
 * the blob id. GetHashCode folds the same fields into the base hash.
 */
using System;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// Inherits from AbstractRepositoryObject and overrides ID and the audit fields so each can
    /// carry its own DataMember name here. ID, EngineObjectType, Name, EngineObjectId and
    /// ContentHash also carry InCondensed.
    /// </summary>
    [DataContract]
    [Resource(Name = "Internal", FullName = "App.Internal")]
    public class AppInternal : AbstractRepositoryObject, IAppComponent
    {
        [DataMemberAttribute(Name = "id")]
        [InCondensed]
        public override Guid ID { get; set; }

        [DataMemberAttribute(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        [DataMemberAttribute(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        [DataMemberAttribute(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }

        [DataMemberAttribute(Name = "engineObjectType")]
        [InCondensed]
        public string EngineObjectType { get; set; }

        [DataMemberAttribute(Name = "attributes")]
        public string Attributes { get; set; }

        [DataMemberAttribute(Name = "name")]
        [InCondensed]
        public string Name { get; set; }

        [DataMemberAttribute(Name = "engineObjectId")]
        [InCondensed]
        public string EngineObjectId { get; set; }

        /// <summary>
        /// App is serialized, but Equals does not compare it and GetHashCode does not hash it, so
        /// two records that differ only in App count as equal.
        /// </summary>
        [DataMemberAttribute(Name = "app")]
        public App App { get; set; }

        [DataMemberAttribute(Name = "contentHash")]
        [InCondensed]
        public string ContentHash { get; set; }

        [DataMemberAttribute(Name = "appInternalBlobId")]
        public string AppInternalBlobId { get; set; }

        [DataMemberAttribute(Name = "size")]
        public long Size { get; set; }

        #region Methods

        public AppInternal()
        {
            // new Guid() is the empty Guid, not a freshly generated one, so every new instance
            // starts with the same ID until one is assigned.
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            EngineObjectType = "";
            Attributes = "";
            Name = "";
            EngineObjectId = "";
            ContentHash = "";
            AppInternalBlobId = "";
            // Starting at -1 rather than 0 means a freshly built instance does not compare equal
            // to one that holds a real size of zero.
            Size = -1L;
        }


        public override bool Equals(object obj)
        {
            // The as-cast yields null both for a null argument and for an object of another type,
            // so both cases return false; an instance of a subclass still passes the cast.
            var other = obj as AppInternal;

            if (other == null)
            {
                return false;
            }

            if (!base.Equals(other))
            {
                return false;
            }

            // Each string test counts null as equal only to null and otherwise uses string.Equals,
            // which is ordinal and case-sensitive. So "" differs from null and "A" differs from
            // "a". The && chain stops at the first mismatch.
            return (EngineObjectType == null ? other.EngineObjectType == null : EngineObjectType.Equals(other.EngineObjectType))
                && (Attributes == null ? other.Attributes == null : Attributes.Equals(other.Attributes))
                && (Name == null ? other.Name == null : Name.Equals(other.Name))
                && (EngineObjectId == null ? other.EngineObjectId == null : EngineObjectId.Equals(other.EngineObjectId))
                && (ContentHash == null ? other.ContentHash == null : ContentHash.Equals(other.ContentHash))
                && (AppInternalBlobId == null ? other.AppInternalBlobId == null : AppInternalBlobId.Equals(other.AppInternalBlobId))
                && Size.Equals(other.Size)
                && (Name == null ? other.Name == null : Name.Equals(other.Name))
                && (EngineObjectId == null ? other.EngineObjectId == null : EngineObjectId.Equals(other.EngineObjectId))
                && (ContentHash == null ? other.ContentHash == null : ContentHash.Equals(other.ContentHash))
                && Size.Equals(other.Size);
        }

        public override int GetHashCode()
        {
            var hashCode = base.GetHashCode();
            // * binds tighter than ^, so each field's hash is multiplied by 397 and then XORed
            // into the running value. A null string contributes 0, and the multiplication wraps on
            // overflow in the default unchecked context.
            hashCode = hashCode ^ (EngineObjectType != null ? EngineObjectType.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (Attributes != null ? Attributes.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (Name != null ? Name.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (EngineObjectId != null ? EngineObjectId.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (ContentHash != null ? ContentHash.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (AppInternalBlobId != null ? AppInternalBlobId.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ Size.GetHashCode() * 397;
            hashCode = hashCode ^ (Name != null ? Name.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (EngineObjectId != null ? EngineObjectId.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (ContentHash != null ? ContentHash.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ Size.GetHashCode() * 397;

            return hashCode;
        }

        #endregion
    }
}
