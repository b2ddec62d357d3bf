/*
 * Defines the App data contract, its default values and its value-based equality. The constructor
 * fills every string with an empty string, every date with DateTimeUtilities.SQLMinValue and both
 * lists with empty lists, so a fresh instance holds no null in those members, while Owner and
 * Stream stay null. Equals and GetHashCode both defer to the AbstractRepositoryObject base first
 * and then use the same twelve scalar members. That shared list of members is what must be kept in
 * step when either method changes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// Registered through the Resource attribute as App. ID, Name, AppId, PublishTime, Published,
    /// Stream, SavedInProductVersion, MigrationHash and AvailabilityStatus are the members tagged
    /// InCondensed.
    /// </summary>
    [DataContract]
    [Resource(Name = "App", FullName = "App")]
    public class App : AbstractRepositoryObject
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
        /// CustomProperties
        /// </summary>
        [DataMember(Name = "customProperties")]
        public List<CustomPropertyValue> CustomProperties { get; set; }

        /// <summary>
        /// Owner
        /// </summary>
        [DataMember(Name = "owner")]
        public User Owner { get; set; }

        /// <summary>
        /// Name
        /// </summary>
        [InCondensed]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// AppId
        /// </summary>
        [InCondensed]
        [DataMember(Name = "appId")]
        public string AppId { get; set; }

        /// <summary>
        /// PublishTime
        /// </summary>
        [InCondensed]
        [DataMember(Name = "publishTime")]
        public DateTime PublishTime { get; set; }

        /// <summary>
        /// Published
        /// </summary>
        [InCondensed]
        [DataMember(Name = "published")]
        public bool Published { get; set; }

        /// <summary>
        /// Tags
        /// </summary>
        [DataMember(Name = "tags")]
        public List<Tag> Tags { get; set; }

        /// <summary>
        /// Description
        /// </summary>
        [DataMember(Name = "description")]
        public string Description { get; set; }

        /// <summary>
        /// Stream
        /// </summary>
        [InCondensed]
        [DataMember(Name = "stream")]
        public Stream Stream { get; set; }

        /// <summary>
        /// FileSize
        /// </summary>
        [DataMember(Name = "fileSize")]
        public long FileSize { get; set; }

        /// <summary>
        /// Last reload time;
        /// </summary>
        [DataMember(Name = "lastReloadTime")]
        public DateTime LastReloadTime { get; set; }

        /// <summary>
        /// Thumbnail
        /// url base64 encoded image
        /// </summary>
        [DataMember(Name = "thumbnail")]
        public string Thumbnail { get; set; }

        /// <summary>
        /// SavedInProductVersion
        /// </summary>
        [InCondensed]
        [DataMember(Name = "savedInProductVersion")]
        public string SavedInProductVersion { get; set; }

        /// <summary>
        /// MigrationHash
        /// </summary>
        [InCondensed]
        [DataMember(Name = "migrationHash")]
        public string MigrationHash { get; set; }

        /// <summary>
        /// Dynamic Color
        /// </summary>
        [DataMember(Name = "dynamicColor")]
        public string DynamicColor { get; set; }

        /// <summary>
        /// AvailabilityStatus
        /// </summary>
        [InCondensed]
        [DataMember(Name = "availabilityStatus")]
        public AppAvailabilityStatus AvailabilityStatus { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public App()
        {
            // new Guid() yields the all-zero Guid, so an instance built here has no identifier of
            // its own until one is assigned.
            ID = new Guid();
            // Each date member starts at the same SQLMinValue, so two newly built apps agree on
            // every date that Equals compares.
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            // The lists are created here so callers can add custom properties and tags without a
            // null check. Neither list takes part in Equals or GetHashCode.
            CustomProperties = new List<CustomPropertyValue>();
            Name = "";
            AppId = "";
            PublishTime = DateTimeUtilities.SQLMinValue;
            // Published false and FileSize 0 are the same values the language would give these
            // members, so a new app compares on them as unset.
            Published = false;
            Tags = new List<Tag>();
            Description = "";
            FileSize = 0;
            LastReloadTime = DateTimeUtilities.SQLMinValue;
            Thumbnail = "";
            SavedInProductVersion = "";
            MigrationHash = "";
            DynamicColor = "";
            // AvailabilityStatus is set to NotApplicable, so two new apps also match on the last
            // member Equals checks.
            AvailabilityStatus = AppAvailabilityStatus.NotApplicable;
        }

        /// <summary>
        /// Object equality check
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // The as cast gives null both for a null argument and for any object that is not an
            // App or a subclass of it, and both cases fall through to return false.
            var item = obj as App;
            // The nested ifs stop at the first mismatch, with base.Equals going first. Each string
            // is compared with a null guard, so two nulls match while null and an empty string do
            // not, and string.Equals is ordinal, so "Sales" and "sales" differ. Owner, Stream,
            // CustomProperties and Tags are never compared.
            if (item != null)
                if (base.Equals(item))
                    if (Name == null ? item.Name == null : Name.Equals(item.Name))
                        if (AppId == null ? item.AppId == null : AppId.Equals(item.AppId))
                            if (PublishTime.Equals(item.PublishTime))
                                if (Published.Equals(item.Published))
                                    if (Description == null ? item.Description == null : Description.Equals(item.Description))
                                        if (FileSize.Equals(item.FileSize))
                                            if (LastReloadTime.Equals(item.LastReloadTime))
                                                if (Thumbnail == null ? item.Thumbnail == null : Thumbnail.Equals(item.Thumbnail))
                                                    if (SavedInProductVersion == null ? item.SavedInProductVersion == null : SavedInProductVersion.Equals(item.SavedInProductVersion))
                                                        if (MigrationHash == null ? item.MigrationHash == null : MigrationHash.Equals(item.MigrationHash))
                                                            if (DynamicColor == null ? item.DynamicColor == null : DynamicColor.Equals(item.DynamicColor))
                                                                return AvailabilityStatus.Equals(item.AvailabilityStatus);
            // Reached when obj is not an App, when the base check fails or when any compared
            // member differs.
            return false;
        }

        /// <summary>
        /// Hashes exactly the members Equals compares, so adding a member to one method means
        /// adding it to the other to keep equal apps on equal hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            // Each member's hash is multiplied by 397 and XOR-ed onto the base hash, and null
            // strings contribute 0. For example, Published true gives 1 * 397 = 397 and FileSize 5
            // gives 5 * 397 = 1985. The products can exceed the int range and wrap silently in the
            // default unchecked context.
            return base.GetHashCode() ^
                    // ReSharper disable NonReadonlyFieldInGetHashCode
                    ((Name != null ? Name.GetHashCode() : 0) * 397) ^
                    ((AppId != null ? AppId.GetHashCode() : 0) * 397) ^
                    PublishTime.GetHashCode() * 397 ^
                    Published.GetHashCode() * 397 ^
                    ((Description != null ? Description.GetHashCode() : 0) * 397) ^
                    FileSize.GetHashCode() * 397 ^
                    LastReloadTime.GetHashCode() * 397 ^
                    ((Thumbnail != null ? Thumbnail.GetHashCode() : 0) * 397) ^
                    ((SavedInProductVersion != null ? SavedInProductVersion.GetHashCode() : 0) * 397) ^
                    ((MigrationHash != null ? MigrationHash.GetHashCode() : 0) * 397) ^
                    ((DynamicColor != null ? DynamicColor.GetHashCode() : 0) * 397) ^
                    AvailabilityStatus.GetHashCode() * 397;
                    // ReSharper restore NonReadonlyFieldInGetHashCode
        }
    }
}
