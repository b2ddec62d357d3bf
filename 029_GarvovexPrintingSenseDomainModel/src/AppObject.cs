/*
 * Holds one App.Object record as a data-contract object. It carries publishing state (PublishTime,
 * Published, Approved), an Owner, Tags, the SourceObject and DraftObject strings, and the same
 * engine-object fields that AppInternal has. The constructor gives every string an empty value,
 * creates an empty Tags list, sets the dates to DateTimeUtilities.SQLMinValue and Size to -1, and
 * leaves Owner and App null. Equals needs the same type and a passing base comparison, then
 * compares the scalar and string members. GetHashCode folds those same members into the base hash.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// Overrides ID and the audit fields so each can carry its own DataMember name. The members
    /// marked InCondensed are ID, EngineObjectType, Description, ObjectType, PublishTime,
    /// Published, Name, EngineObjectId and ContentHash.
    /// </summary>
    [DataContract]
    [Resource(Name = "Object", FullName = "App.Object")]
    public class AppObject : AbstractRepositoryObject, IAppComponent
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

        /// <summary>
        /// Owner, Tags and App are serialized but left out of Equals and GetHashCode, so changing
        /// any of them does not affect equality or the hash.
        /// </summary>
        [DataMemberAttribute(Name = "owner")]
        public User Owner { get; set; }

        [DataMemberAttribute(Name = "engineObjectType")]
        [InCondensed]
        public string EngineObjectType { get; set; }

        [DataMemberAttribute(Name = "description")]
        [InCondensed]
        public string Description { get; set; }

        [DataMemberAttribute(Name = "attributes")]
        public string Attributes { get; set; }

        [DataMemberAttribute(Name = "objectType")]
        [InCondensed]
        public string ObjectType { get; set; }

        [DataMemberAttribute(Name = "publishTime")]
        [InCondensed]
        public DateTime PublishTime { get; set; }

        [DataMemberAttribute(Name = "published")]
        [InCondensed]
        public bool Published { get; set; }

        [DataMemberAttribute(Name = "approved")]
        public bool Approved { get; set; }

        [DataMemberAttribute(Name = "tags")]
        public List<Tag> Tags { get; set; }

        [DataMemberAttribute(Name = "sourceObject")]
        public string SourceObject { get; set; }

        [DataMemberAttribute(Name = "draftObject")]
        public string DraftObject { get; set; }

        [DataMemberAttribute(Name = "name")]
        [InCondensed]
        public string Name { get; set; }

        [DataMemberAttribute(Name = "engineObjectId")]
        [InCondensed]
        public string EngineObjectId { get; set; }

        [DataMemberAttribute(Name = "app")]
        public App App { get; set; }

        [DataMemberAttribute(Name = "contentHash")]
        [InCondensed]
        public string ContentHash { get; set; }

        [DataMemberAttribute(Name = "appObjectBlobId")]
        public string AppObjectBlobId { get; set; }

        [DataMemberAttribute(Name = "size")]
        public long Size { get; set; }

        #region Methods

        public AppObject()
        {
            // new Guid() is the empty Guid, not a generated one, so all new instances share this
            // ID until one is assigned.
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            EngineObjectType = "";
            Description = "";
            Attributes = "";
            ObjectType = "";
            PublishTime = DateTimeUtilities.SQLMinValue;
            Published = false;
            Approved = false;
            // Tags starts as an empty list rather than null, so callers can add tags without a
            // null check.
            Tags = new List<Tag>();
            SourceObject = "";
            DraftObject = "";
            Name = "";
            EngineObjectId = "";
            ContentHash = "";
            AppObjectBlobId = "";
            // Starting at -1 rather than 0 keeps a new instance from comparing equal to one that
            // holds a real zero size.
            Size = -1L;
        }


        public override bool Equals(object obj)
        {
            // The as-cast gives null for a null argument or for another type, and both return
            // false; a subclass instance still passes the cast.
            var other = obj as AppObject;

            if (other == null)
            {
                return false;
            }

            if (!base.Equals(other))
            {
                return false;
            }

            // Each string test treats null as equal only to null and otherwise compares ordinally
            // and case-sensitively, so "" and null differ. The && chain returns false at the first
            // member that differs.
            return (EngineObjectType == null ? other.EngineObjectType == null : EngineObjectType.Equals(other.EngineObjectType))
                && (Description == null ? other.Description == null : Description.Equals(other.Description))
                && (Attributes == null ? other.Attributes == null : Attributes.Equals(other.Attributes))
                && (ObjectType == null ? other.ObjectType == null : ObjectType.Equals(other.ObjectType))
                && PublishTime.Equals(other.PublishTime)
                && Published.Equals(other.Published)
                && Approved.Equals(other.Approved)
                && (SourceObject == null ? other.SourceObject == null : SourceObject.Equals(other.SourceObject))
                && (DraftObject == null ? other.DraftObject == null : DraftObject.Equals(other.DraftObject))
                && (Name == null ? other.Name == null : Name.Equals(other.Name))
                && (EngineObjectId == null ? other.EngineObjectId == null : EngineObjectId.Equals(other.EngineObjectId))
                && (ContentHash == null ? other.ContentHash == null : ContentHash.Equals(other.ContentHash))
                && (AppObjectBlobId == null ? other.AppObjectBlobId == null : AppObjectBlobId.Equals(other.AppObjectBlobId))
                && Size.Equals(other.Size)
                && (Name == null ? other.Name == null : Name.Equals(other.Name))
                && (EngineObjectId == null ? other.EngineObjectId == null : EngineObjectId.Equals(other.EngineObjectId))
                && (ContentHash == null ? other.ContentHash == null : ContentHash.Equals(other.ContentHash))
                && Size.Equals(other.Size);
        }

        public override int GetHashCode()
        {
            var hashCode = base.GetHashCode();
            // Each member's hash is multiplied by 397 before the XOR, because * binds tighter than
            // ^. Null strings contribute 0 and overflow wraps in the default unchecked context.
            // The hash covers the same members as Equals, so equal objects hash alike as long as
            // the base hash agrees.
            hashCode = hashCode ^ (EngineObjectType != null ? EngineObjectType.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (Description != null ? Description.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (Attributes != null ? Attributes.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (ObjectType != null ? ObjectType.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ PublishTime.GetHashCode() * 397;
            hashCode = hashCode ^ Published.GetHashCode() * 397;
            hashCode = hashCode ^ Approved.GetHashCode() * 397;
            hashCode = hashCode ^ (SourceObject != null ? SourceObject.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (DraftObject != null ? DraftObject.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (Name != null ? Name.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (EngineObjectId != null ? EngineObjectId.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (ContentHash != null ? ContentHash.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ (AppObjectBlobId != null ? AppObjectBlobId.GetHashCode() : 0) * 397;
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
