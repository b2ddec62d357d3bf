/*
 * Models temporary content. It has the same location, size, naming, caching and serving fields as
 * StaticContentReference, plus an owner, an ExpirationDate and a ServeOnce flag. The constructor
 * sets the strings to empty, Size to -1, and the expiration to the same DateTimeUtilities floor
 * value as the timestamps. Owner stays null, and BlobId and CachePolicy keep their defaults.
 * Equals and GetHashCode combine the base-class comparison with the expiration, the ServeOnce flag
 * and the static-content fields; Owner takes part in neither.
 */
using System;
using System.Runtime.Serialization;

using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    [DataContract, Resource(Name = "TempContent", FullName = "TempContent")]
    public class TempContent : AbstractRepositoryObject, IStaticContentReferenceBase
    {
        /// <summary>
        /// ExpirationDate starts equal to CreatedDate and ModifiedDate, since all three take the
        /// floor value, and ServeOnce starts at false.
        /// </summary>
        public TempContent()
        {
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = "";
            this.ExpirationDate = DateTimeUtilities.SQLMinValue;
            this.ServeOnce = false;
            this.DataLocation = "";
            this.Size = -1;
            this.FileName = "";
            this.StaticContentDataType = StaticContentDataTypeEnum.File;
            this.LogicalPath = "";
            this.ExternalPath = "";
            this.ServeOptions = 0;
        }


        #region IDescriptor Members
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

        #region ITempContent Members
        /// <summary>
        /// Neither Equals nor GetHashCode reads Owner, so two entries that differ only in their
        /// owner compare equal.
        /// </summary>
        [DataMember(Name = "owner")]
        public User Owner { get; set; }

        /// <summary>
        /// Equals compares this field with DateTime.Equals, which looks at ticks only, so two
        /// expiration dates with the same ticks but a different Kind still match.
        /// </summary>
        [DataMember(Name="expirationDate")]
        public DateTime ExpirationDate { get; set; }

        [DataMember( Name = "serveOnce" )]
        public bool ServeOnce { get; set; }
        #endregion

        #region IStaticContentReferenceBase Members
        /// <summary>
        /// These members carry the same DataMember names as in StaticContentReference and
        /// StaticContentReferenceBase, so the shared part of the serialized form has the same keys.
        /// </summary>
        [InCondensed]
        [DataMember( Name = "dataLocation" )]
        public string DataLocation { get; set; }

        [DataMember( Name = "blobId" )]
        public Guid BlobId { get; set; }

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

        [DataMember( Name = "cachePolicy" )]
        public CachePolicyEnum CachePolicy { get; set; }

        [InCondensed]
        [DataMember( Name = "serveOptions" )]
        public long ServeOptions { get; set; }
        #endregion

        #region Equality memebrs       
        /// <summary>
        /// Returns false for null or non-TempContent input. Otherwise it checks the base
        /// comparison, then ExpirationDate, ServeOnce and the static-content fields in order,
        /// stopping at the first mismatch. Strings follow the null-safe pattern: null matches only
        /// null, and non-null strings compare ordinally, so DataLocation "a" and "A" differ.
        /// </summary>
        public override bool Equals( object obj )
        {
            TempContent tempContent = obj as TempContent;

            if ( tempContent != null &&
                 base.Equals( (AbstractRepositoryObject)tempContent ) &&
                 this.ExpirationDate.Equals( tempContent.ExpirationDate ) &&
                 this.ServeOnce.Equals( tempContent.ServeOnce ) &&
                 ( this.DataLocation == null ? tempContent.DataLocation == null : this.DataLocation.Equals( tempContent.DataLocation ) ) &&
                 this.BlobId.Equals( tempContent.BlobId ) &&
                 this.Size.Equals( tempContent.Size ) &&
                 ( this.FileName == null ? tempContent.FileName == null : this.FileName.Equals( tempContent.FileName ) ) &&
                 this.StaticContentDataType.Equals( tempContent.StaticContentDataType ) &&
                 ( this.LogicalPath == null ? tempContent.LogicalPath == null : this.LogicalPath.Equals( tempContent.LogicalPath ) ) &&
                 ( this.ExternalPath == null ? tempContent.ExternalPath == null : this.ExternalPath.Equals( tempContent.ExternalPath ) ) &&
                 this.CachePolicy.Equals( tempContent.CachePolicy ) &&
                 this.ServeOptions.Equals( tempContent.ServeOptions ) &&
                 ( this.DataLocation == null ? tempContent.DataLocation == null : this.DataLocation.Equals( tempContent.DataLocation ) ) &&
                 this.BlobId.Equals( tempContent.BlobId ) &&
                 this.Size.Equals( tempContent.Size ) &&
                 ( this.FileName == null ? tempContent.FileName == null : this.FileName.Equals( tempContent.FileName ) ) &&
                 this.StaticContentDataType.Equals( tempContent.StaticContentDataType ) &&
                 ( this.LogicalPath == null ? tempContent.LogicalPath == null : this.LogicalPath.Equals( tempContent.LogicalPath ) ) &&
                 ( this.ExternalPath == null ? tempContent.ExternalPath == null : this.ExternalPath.Equals( tempContent.ExternalPath ) ) &&
                 this.CachePolicy.Equals( tempContent.CachePolicy ) &&
                 this.ServeOptions.Equals( tempContent.ServeOptions ) )
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// XORs each field's hash times 397 into the base hash, with 0 for a null string, so
        /// objects that Equals accepts get equal hashes. For example, ServeOnce adds 1 * 397 = 397
        /// when true and 0 when false.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^
                  this.ExpirationDate.GetHashCode() * 397 ^
                  this.ServeOnce.GetHashCode() * 397 ^
                  ( this.DataLocation != null ? this.DataLocation.GetHashCode() : 0 ) * 397 ^
                  this.BlobId.GetHashCode() * 397 ^
                  this.Size.GetHashCode() * 397 ^
                  ( this.FileName != null ? this.FileName.GetHashCode() : 0 ) * 397 ^
                  this.StaticContentDataType.GetHashCode() * 397 ^
                  ( this.LogicalPath != null ? this.LogicalPath.GetHashCode() : 0 ) * 397 ^
                  ( this.ExternalPath != null ? this.ExternalPath.GetHashCode() : 0 ) * 397 ^
                  this.CachePolicy.GetHashCode() * 397 ^
                  this.ServeOptions.GetHashCode() * 397 ^
                  ( this.DataLocation != null ? this.DataLocation.GetHashCode() : 0 ) * 397 ^
                  this.BlobId.GetHashCode() * 397 ^
                  this.Size.GetHashCode() * 397 ^
                  ( this.FileName != null ? this.FileName.GetHashCode() : 0 ) * 397 ^
                  this.StaticContentDataType.GetHashCode() * 397 ^
                  ( this.LogicalPath != null ? this.LogicalPath.GetHashCode() : 0 ) * 397 ^
                  ( this.ExternalPath != null ? this.ExternalPath.GetHashCode() : 0 ) * 397 ^
                  this.CachePolicy.GetHashCode() * 397 ^
                  this.ServeOptions.GetHashCode() * 397;
        }
        #endregion
    }
}
