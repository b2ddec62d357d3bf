/*
 * Defines AppDataSegment, a data contract implementing IAppComponent that describes a piece of an
 * App by name, engine object id, metadata string, content hash, blob id and size, with Owner and
 * App links. The constructor sets every string to an empty string and Size to -1, leaving Owner
 * and App null. Equals and GetHashCode combine the base comparison with the string members and
 * Size. The two reference links play no part, so segments that differ only in owner or app can
 * compare equal.
 */
using System;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using System.Runtime.Serialization;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// Resource FullName is App.DataSegment. ID, MetaDataObject, Name, EngineObjectId and
    /// ContentHash are tagged InCondensed, while AppDataSegmentBlobId and Size are not.
    /// </summary>
    [DataContract]
    [Resource(Name = "DataSegment", FullName = "App.DataSegment")]
    public class AppDataSegment : AbstractRepositoryObject, IAppComponent
    {
        /// <summary>
        /// Id
        /// </summary>
        [InCondensed]
        [DataMember(Name = "id")]
        public override Guid ID { get; set; }

        /// <summary>
        /// CreatedDate
        /// </summary>
        [DataMember(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        /// <summary>
        /// ModifiedDate
        /// </summary>
        [DataMember(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        /// <summary>
        /// ModifiedByUserName
        /// </summary>
        [DataMember(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }

        /// <summary>
        /// Owner
        /// </summary>
        [DataMember(Name = "owner")]
        public User Owner { get; set; }

        /// <summary>
        /// MetaDataObject
        /// </summary>
        [InCondensed]
        [DataMember(Name = "metaDataObject")]
        public string MetaDataObject { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [InCondensed]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// EngineObjectId
        /// </summary>
        [InCondensed]
        [DataMember(Name = "engineObjectId")]
        public string EngineObjectId { get; set; }

        /// <summary>
        /// App
        /// </summary>
        [DataMember(Name = "app")]
        public App App { get; set; }

        /// <summary>
        /// ContentHash
        /// </summary>
        [InCondensed]
        [DataMember(Name = "contentHash")]
        public string ContentHash { get; set; }

        /// <summary>
        /// AppDataSegmentBlobId
        /// </summary>
        [DataMember(Name = "appDataSegmentBlobId")]
        public string AppDataSegmentBlobId { get; set; }

        /// <summary>
        /// Size
        /// </summary>
        [DataMember(Name = "size")]
        public long Size { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public AppDataSegment()
        {
            // ID starts as the all-zero Guid and the dates at SQLMinValue, matching the other
            // repository types here.
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            MetaDataObject = "";
            Name = "";
            EngineObjectId = "";
            ContentHash = "";
            AppDataSegmentBlobId = "";
            // Size starts at -1 rather than 0, and because Equals compares Size, a new segment
            // does not equal one whose size was set to 0.
            Size = -1;
        }

        /// <summary>
        /// Object equality check
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null argument or any object that is not an AppDataSegment becomes null here and
            // ends at return false.
            var item = obj as AppDataSegment;
            // Each string is compared with a null guard, so null matches only null, and the
            // comparison is ordinal. The first mismatch stops the chain and falls through to
            // return false.
            if (item != null)
                if (base.Equals(item))
                    if (MetaDataObject == null ? item.MetaDataObject == null : MetaDataObject.Equals(item.MetaDataObject))
                        if (Name == null ? item.Name == null : Name.Equals(item.Name))
                            if (EngineObjectId == null ? item.EngineObjectId == null : EngineObjectId.Equals(item.EngineObjectId))
                                if (ContentHash == null ? item.ContentHash == null : ContentHash.Equals(item.ContentHash))
                                    if (AppDataSegmentBlobId == null ? item.AppDataSegmentBlobId == null : AppDataSegmentBlobId.Equals(item.AppDataSegmentBlobId))
                                        if (Size.Equals(item.Size))
                                            if (Name == null ? item.Name == null : Name.Equals(item.Name))
                                                if (EngineObjectId == null ? item.EngineObjectId == null : EngineObjectId.Equals(item.EngineObjectId))
                                                    if (ContentHash == null ? item.ContentHash == null : ContentHash.Equals(item.ContentHash))
                                                        return Size.Equals(item.Size);
            // Reached for null, for a non-segment object, or on any mismatch in the base check, a
            // string member or Size.
            return false;
        }

        /// <summary>
        /// Builds only from members that Equals also compares, so segments that Equals treats as
        /// the same get the same hash whenever the base hashes agree.
        /// </summary>
        public override int GetHashCode()
        {
            // Every term is a member hash times 397, with 0 for a null string, XOR-ed onto the
            // base hash. The default Size of -1 contributes 0, because a long hashes as its low
            // half XOR its high half, and -1 XOR -1 is 0.
            return base.GetHashCode() ^
                    ((MetaDataObject != null ? MetaDataObject.GetHashCode() : 0) * 397) ^
                    // ReSharper disable NonReadonlyFieldInGetHashCode
                    ((Name != null ? Name.GetHashCode() : 0) * 397) ^
                    ((EngineObjectId != null ? EngineObjectId.GetHashCode() : 0) * 397) ^
                    ((ContentHash != null ? ContentHash.GetHashCode() : 0) * 397) ^
                    ((AppDataSegmentBlobId != null ? AppDataSegmentBlobId.GetHashCode() : 0) * 397) ^
                    Size.GetHashCode() * 397 ^
                    ((Name != null ? Name.GetHashCode() : 0) * 397) ^
                    ((EngineObjectId != null ? EngineObjectId.GetHashCode() : 0) * 397) ^
                    ((ContentHash != null ? ContentHash.GetHashCode() : 0) * 397) ^
                    Size.GetHashCode() * 397;
                    // ReSharper restore NonReadonlyFieldInGetHashCode
        }
    }
}
