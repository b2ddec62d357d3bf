/*
 * Defines UserDirectory, a data contract holding the state of one user directory. It carries names
 * and a type string, configured and operational flags with their error texts, sync options, status
 * and timestamps, a creation type, and lists of settings and tags. The constructor gives every
 * member a value, including non-empty default text for UserDirectoryName and Type and true for
 * SyncOnlyLoggedInUsers. Equals and GetHashCode combine the base comparison with the scalar
 * members and leave the Settings and Tags lists out of both, so changing a setting does not change
 * equality.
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
    /// Registered through the Resource attribute as UserDirectory, and ID, Name and Type are tagged
    /// InCondensed.
    /// </summary>
    [DataContract]
    [Resource(Name = "UserDirectory", FullName = "UserDirectory")]
    public class UserDirectory : AbstractRepositoryObject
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
        /// Name
        /// </summary>
        [InCondensed]
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// UserDirectoryName
        /// </summary>
        [DataMember(Name = "userDirectoryName")]
        public string UserDirectoryName { get; set; }

        /// <summary>
        /// Configured
        /// </summary>
        [DataMember(Name = "configured")]
        public bool Configured { get; set; }

        /// <summary>
        /// Operational
        /// </summary>
        [DataMember(Name = "operational")]
        public bool Operational { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [InCondensed]
        [DataMember(Name = "type")]
        public string Type { get; set; }

        /// <summary>
        /// SyncOnlyLoggedInUsers
        /// </summary>
        [DataMember(Name = "syncOnlyLoggedInUsers")]
        public bool SyncOnlyLoggedInUsers { get; set; }

        /// <summary>
        /// SyncStatus
        /// </summary>
        [DataMember(Name = "syncStatus")]
        public SyncStatusEnum SyncStatus { get; set; }

        /// <summary>
        /// SyncLastStarted
        /// </summary>
        [DataMember(Name = "syncLastStarted")]
        public DateTime SyncLastStarted { get; set; }

        /// <summary>
        /// SyncLastSuccessfulEnded
        /// </summary>
        [DataMember(Name = "syncLastSuccessfulEnded")]
        public DateTime SyncLastSuccessfulEnded { get; set; }

        /// <summary>
        /// ConfiguredError
        /// </summary>
        [DataMember(Name = "configuredError")]
        public string ConfiguredError { get; set; }

        /// <summary>
        /// OperationalError
        /// </summary>
        [DataMember(Name = "operationalError")]
        public string OperationalError { get; set; }

        /// <summary>
        /// Settings
        /// </summary>
        [DataMember(Name = "settings")]
        public List<UserDirectorySettings> Settings { get; set; }

        /// <summary>
        /// Tags
        /// </summary>
        [DataMember(Name = "tags")]
        public List<Tag> Tags { get; set; }

        /// <summary>
        /// CreationType
        /// </summary>
        [DataMember(Name = "creationType")]
        public CreationTypeEnum CreationType { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public UserDirectory()
        {
            // ID starts as the all-zero Guid until one is assigned, and both audit dates start at
            // SQLMinValue.
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            Name = "";
            // UserDirectoryName and Type start with fixed non-empty text rather than empty
            // strings. An object built here therefore only equals another whose two strings match
            // these exact, case-sensitive values.
            UserDirectoryName = "Queries user directory via the corresponding User Directory Connector";
            Configured = false;
            Operational = false;
            Type = "Repository.UserDirectoryConnectors.ActiveDirectory.ActiveDirectory";
            // SyncOnlyLoggedInUsers starts true while Configured and Operational start false, and
            // all three flags are compared in Equals.
            SyncOnlyLoggedInUsers = true;
            // Sync status starts at Idle with both sync timestamps at SQLMinValue, and the error
            // texts start empty rather than null.
            SyncStatus = SyncStatusEnum.Idle;
            SyncLastStarted = DateTimeUtilities.SQLMinValue;
            SyncLastSuccessfulEnded = DateTimeUtilities.SQLMinValue;
            ConfiguredError = "";
            OperationalError = "";
            // Settings and Tags start as empty lists so entries can be added directly, and their
            // contents never affect Equals or GetHashCode.
            Settings = new List<UserDirectorySettings>();
            Tags = new List<Tag>();
            CreationType = CreationTypeEnum.Added;
        }

        /// <summary>
        /// Object equality check
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null argument or any object that is not a UserDirectory becomes null here and ends
            // at return false.
            var item = obj as UserDirectory;
            // The chain checks base.Equals, then the two names, the two flags, Type, the sync
            // flag, the status, both timestamps, the two error texts and finally CreationType,
            // stopping at the first mismatch. Strings use a null guard, so null matches only null.
            // DateTime equality compares ticks, so a one-tick difference in SyncLastStarted makes
            // two directories unequal.
            if (item != null)
                if (base.Equals(item))
                    if (Name == null ? item.Name == null : Name.Equals(item.Name))
                        if (UserDirectoryName == null ? item.UserDirectoryName == null : UserDirectoryName.Equals(item.UserDirectoryName))
                            if (Configured.Equals(item.Configured))
                                if (Operational.Equals(item.Operational))
                                    if (Type == null ? item.Type == null : Type.Equals(item.Type))
                                        if (SyncOnlyLoggedInUsers.Equals(item.SyncOnlyLoggedInUsers))
                                            if (SyncStatus.Equals(item.SyncStatus))
                                                if (SyncLastStarted.Equals(item.SyncLastStarted))
                                                    if (SyncLastSuccessfulEnded.Equals(item.SyncLastSuccessfulEnded))
                                                        if (ConfiguredError == null ? item.ConfiguredError == null : ConfiguredError.Equals(item.ConfiguredError))
                                                            if (OperationalError == null ? item.OperationalError == null : OperationalError.Equals(item.OperationalError))
                                                                return CreationType.Equals(item.CreationType);
            // Reached for null, a non-UserDirectory object or any differing compared member.
            return false;
        }

        public override int GetHashCode()
        {
            // XORs the base hash with each compared member's hash times 397, using 0 for null
            // strings. A bool adds 397 when true and 0 when false, and an enum adds the hash of
            // its underlying value times 397.
            return base.GetHashCode() ^
                    ((Name != null ? Name.GetHashCode() : 0) * 397) ^
                    ((UserDirectoryName != null ? UserDirectoryName.GetHashCode() : 0) * 397) ^
                    // ReSharper disable NonReadonlyFieldInGetHashCode
                    Configured.GetHashCode() * 397 ^
                    Operational.GetHashCode() * 397 ^
                    ((Type != null ? Type.GetHashCode() : 0) * 397) ^
                    SyncOnlyLoggedInUsers.GetHashCode() * 397 ^
                    SyncStatus.GetHashCode() * 397 ^
                    SyncLastStarted.GetHashCode() * 397 ^
                    SyncLastSuccessfulEnded.GetHashCode() * 397 ^
                    ((ConfiguredError != null ? ConfiguredError.GetHashCode() : 0) * 397) ^
                    ((OperationalError != null ? OperationalError.GetHashCode() : 0) * 397) ^
                    CreationType.GetHashCode() * 397;
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }
    }
}
