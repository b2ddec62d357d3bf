/*
 * Models a stored piece of static content as a serializable repository record. It carries where
 * the data lives (DataLocation, BlobId, LogicalPath, ExternalPath), its size and file name, how it
 * is served and cached, and a list of FileReference entries. The constructor gives every string
 * and the list a non-null starting value, so a freshly built object has no null strings or list.
 * The enums and BlobId that the constructor does not set keep their type defaults. Equals and
 * GetHashCode start from the base-class comparison and hash and add this type's own scalar fields;
 * neither consults the file list.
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
    /// DataContract means only members tagged DataMember are serialized, each under the camelCase
    /// name given in its attribute, so changing a Name argument changes the serialized form, not
    /// just the code.
    /// </summary>
    [DataContract, Resource(Name = "StaticContentReference", FullName = "StaticContentReference")]
    public class StaticContentReference : AbstractRepositoryObject, IStaticContentReferenceBase
    {
        /// <summary>
        /// Callers can read the strings or append to Files without a null check. Size starts at -1
        /// rather than 0, and ServeOptions starts at 0. StaticContentSecurityType, BlobId and
        /// CachePolicy are not assigned here and hold their default values.
        /// </summary>
        public StaticContentReference()
        {
            this.ID = new Guid();
            // Both timestamps start at the same DateTimeUtilities floor value, so a new object has
            // CreatedDate equal to ModifiedDate until something overwrites them.
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = "";

            this.CreationType = CreationTypeEnum.Added;
            this.Files = new List<FileReference>();
            this.DataLocation = "";
            this.Size = -1;
            this.FileName = "";
            this.StaticContentDataType = StaticContentDataTypeEnum.File;
            this.LogicalPath = "";
            this.ExternalPath = "";
            this.ServeOptions = 0;
        }

        #region IDescriptor Members
        /// <summary>
        /// These four members override base-class properties and are redeclared here so they carry
        /// this contract's DataMember names.
        /// </summary>
        [InCondensed]
        [DataMember( Name = "id" )]
        public override Guid ID { get; set; }

        [DataMember( Name = "createdDate" )]
        public override DateTime CreatedDate { get; set; }

        [DataMember( Name = "modifiedDate" )]
        public override DateTime ModifiedDate { get; set; }

        [DataMember( Name = "modifiedByUserName" )]
        public override string ModifiedByUserName { get; set; }
        #endregion

        [DataMember(Name = "creationType")]
        public CreationTypeEnum CreationType { get; set; }

        #region IStaticContentReference Members               
        [DataMember( Name = "staticContentSecurityType" )]
        public StaticContentSecurityTypeEnum StaticContentSecurityType { get; set; }

        /// <summary>
        /// Files is a plain mutable list that neither Equals nor GetHashCode reads, so adding or
        /// removing entries leaves equality and the hash unchanged.
        /// </summary>
        [DataMember(Name = "files")]
        public List<FileReference> Files { get; set; }
        #endregion

        #region IStaticContentReferenceBase Members
        [InCondensed]
        [DataMember( Name = "dataLocation" )]
        public string DataLocation { get; set; }

        [DataMember( Name = "blobId" )]
        public Guid BlobId { get; set; }

        /// <summary>
        /// Size is a long, so values beyond the int range fit; an object that never had Size set
        /// still holds the constructor's -1.
        /// </summary>
        [DataMember( Name = "size" )]
        public long Size { get; set; }

        [DataMember( Name = "fileName" )]
        public string FileName { get; set; }

        [DataMember( Name = "staticContentDataType" )]
        public StaticContentDataTypeEnum StaticContentDataType { get; set; }

        [InCondensed]
        [DataMember( Name = "logicalPath" )]
        public string LogicalPath { get; set; }

        [InCondensed]
        [DataMember( Name = "externalPath" )]
        public string ExternalPath { get; set; }

        [DataMember(Name="cachePolicy")]
        public CachePolicyEnum CachePolicy { get; set; }

        [InCondensed]
        [DataMember( Name = "serveOptions" )]
        public long ServeOptions { get; set; }
        #endregion

        #region Equality members
        /// <summary>
        /// Returns false when obj is null or not a StaticContentReference, since the as cast then
        /// yields null; otherwise the &amp;&amp; chain stops at the first mismatch. Strings are
        /// compared null-safely: two nulls match, a null never matches an empty string, and
        /// non-null strings use String.Equals, which is ordinal and case-sensitive, so FileName
        /// "A.txt" and "a.txt" differ.
        /// </summary>
        public override bool Equals( object obj )
        {
            StaticContentReference staticContentReference = obj as StaticContentReference;

            if ( staticContentReference != null &&
                    base.Equals( (AbstractRepositoryObject)staticContentReference ) &&
                    this.CreationType.Equals( staticContentReference.CreationType ) &&
                    this.StaticContentSecurityType.Equals( staticContentReference.StaticContentSecurityType ) &&
                    ( this.DataLocation == null ? staticContentReference.DataLocation == null : this.DataLocation.Equals( staticContentReference.DataLocation ) ) &&
                    this.BlobId.Equals( staticContentReference.BlobId ) &&
                    this.Size.Equals( staticContentReference.Size ) &&
                    ( this.FileName == null ? staticContentReference.FileName == null : this.FileName.Equals( staticContentReference.FileName ) ) &&
                    this.StaticContentDataType.Equals( staticContentReference.StaticContentDataType ) &&
                    ( this.LogicalPath == null ? staticContentReference.LogicalPath == null : this.LogicalPath.Equals( staticContentReference.LogicalPath ) ) &&
                    ( this.ExternalPath == null ? staticContentReference.ExternalPath == null : this.ExternalPath.Equals( staticContentReference.ExternalPath ) ) &&
                    this.CachePolicy.Equals( staticContentReference.CachePolicy ) &&
                    this.ServeOptions.Equals( staticContentReference.ServeOptions ) &&
                    ( this.DataLocation == null ? staticContentReference.DataLocation == null : this.DataLocation.Equals( staticContentReference.DataLocation ) ) &&
                    this.BlobId.Equals( staticContentReference.BlobId ) &&
                    this.Size.Equals( staticContentReference.Size ) &&
                    ( this.FileName == null ? staticContentReference.FileName == null : this.FileName.Equals( staticContentReference.FileName ) ) &&
                    this.StaticContentDataType.Equals( staticContentReference.StaticContentDataType ) &&
                    ( this.LogicalPath == null ? staticContentReference.LogicalPath == null : this.LogicalPath.Equals( staticContentReference.LogicalPath ) ) &&
                    ( this.ExternalPath == null ? staticContentReference.ExternalPath == null : this.ExternalPath.Equals( staticContentReference.ExternalPath ) ) &&
                    this.CachePolicy.Equals( staticContentReference.CachePolicy ) &&
                    this.ServeOptions.Equals( staticContentReference.ServeOptions ) )
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Starts from the base hash and XORs in each field's hash multiplied by 397; * binds
        /// tighter than ^, so every term is multiplied before it is combined. A null string adds 0,
        /// matching Equals, where two nulls are equal. In the default unchecked context the
        /// multiplication wraps on overflow. For example, a term whose field hash is 1 adds 397,
        /// and with a base hash of 5 that gives 5 ^ 397 = 392.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^
                   this.CreationType.GetHashCode() * 397 ^
                   this.StaticContentSecurityType.GetHashCode() * 397 ^
                   (this.DataLocation != null ? this.DataLocation.GetHashCode() : 0) * 397 ^
                   this.BlobId.GetHashCode() * 397 ^
                   this.Size.GetHashCode() * 397 ^
                   (this.FileName != null ? this.FileName.GetHashCode() : 0) * 397 ^
                   this.StaticContentDataType.GetHashCode() * 397 ^
                   (this.LogicalPath != null ? this.LogicalPath.GetHashCode() : 0) * 397 ^
                   (this.ExternalPath != null ? this.ExternalPath.GetHashCode() : 0) * 397 ^
                   this.CachePolicy.GetHashCode() * 397 ^
                   this.ServeOptions.GetHashCode() * 397 ^
                   (this.DataLocation != null ? this.DataLocation.GetHashCode() : 0) * 397 ^
                   this.BlobId.GetHashCode() * 397 ^
                   this.Size.GetHashCode() * 397 ^
                   (this.FileName != null ? this.FileName.GetHashCode() : 0) * 397 ^
                   this.StaticContentDataType.GetHashCode() * 397 ^
                   (this.LogicalPath != null ? this.LogicalPath.GetHashCode() : 0) * 397 ^
                   (this.ExternalPath != null ? this.ExternalPath.GetHashCode() : 0) * 397 ^
                   this.CachePolicy.GetHashCode() * 397 ^
                   this.ServeOptions.GetHashCode() * 397;
        }
        #endregion
    }
}
