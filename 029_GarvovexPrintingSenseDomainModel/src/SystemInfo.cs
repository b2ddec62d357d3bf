/*
 * Holds a record of system version data: a numeric SeedDataVersion plus ProductVersion and
 * DefaultAppVersion strings, alongside the common repository fields. The constructor sets both
 * strings to empty and leaves SeedDataVersion at 0. Equals and GetHashCode combine the base-class
 * result with all three version fields, and a null string is treated as equal only to another
 * null.
 */
using System;
using System.Runtime.Serialization;

using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    [DataContract, Resource(Name = "SystemInfo", FullName = "SystemInfo")]
    public class SystemInfo : AbstractRepositoryObject
    {
        /// <summary>
        /// Both version strings start empty rather than null, so two freshly built objects match on
        /// those fields in Equals.
        /// </summary>
        public SystemInfo()
        {
            this.ID = new Guid();
            this.CreatedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedDate = DateTimeUtilities.SQLMinValue;
            this.ModifiedByUserName = "";

            this.ProductVersion = "";
            this.DefaultAppVersion = "";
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

        #region ISystemInfo Members
        /// <summary>
        /// SeedDataVersion is a long with no initializer in the constructor, so it starts at 0.
        /// </summary>
        [InCondensed]
        [DataMember( Name = "seedDataVersion" )]
        public long SeedDataVersion { get; set; }

        [InCondensed]
        [DataMember( Name = "productVersion" )]
        public string ProductVersion { get; set; }

        [InCondensed]
        [DataMember( Name = "defaultAppVersion" )]
        public string DefaultAppVersion { get; set; }
        #endregion

        #region Equality members
        /// <summary>
        /// The ProductVersion and DefaultAppVersion checks put their ternaries in opposite order
        /// but give the same result. Both null matches, exactly one null fails, and otherwise
        /// ordinal String.Equals decides.
        /// </summary>
        public override bool Equals( object obj )
        {
            SystemInfo systemInfo = obj as SystemInfo;

            if ( systemInfo != null &&
                 base.Equals( (AbstractRepositoryObject)systemInfo ) &&
                 this.SeedDataVersion.Equals( systemInfo.SeedDataVersion ) &&
                 ( this.ProductVersion == null ? systemInfo.ProductVersion == null : this.ProductVersion.Equals( systemInfo.ProductVersion ) ) &&
                 ( this.DefaultAppVersion != null ? this.DefaultAppVersion.Equals( systemInfo.DefaultAppVersion ) : systemInfo.DefaultAppVersion == null ) )
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Each of the three fields adds its hash times 397 by XOR; a null string contributes 0,
        /// which keeps equal objects at equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode() ^
                 this.SeedDataVersion.GetHashCode() * 397 ^
                 ( this.ProductVersion != null ? this.ProductVersion.GetHashCode() : 0 ) * 397 ^
                 ( this.DefaultAppVersion != null ? this.DefaultAppVersion.GetHashCode() : 0 ) * 397;
        }
        #endregion
    }
}
