/*
 * Records seed information for an App as a data-contract object: a SeedId, a ProductVersion string
 * and a Legacy flag. The constructor sets both Guids to the empty Guid, the dates to
 * DateTimeUtilities.SQLMinValue and the strings to empty, and leaves App null. Equals and
 * GetHashCode add SeedId, ProductVersion and Legacy on top of the base comparison and the base
 * hash.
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
    [DataContract]
    [Resource(Name = "AppSeedInfo", FullName = "AppSeedInfo")]
    public class AppSeedInfo : AbstractRepositoryObject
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
        /// App is serialized but neither compared in Equals nor hashed.
        /// </summary>
        [DataMemberAttribute(Name = "app")]
        public App App { get; set; }

        [DataMemberAttribute(Name = "seedId")]
        public Guid SeedId { get; set; }

        [DataMemberAttribute(Name = "productVersion")]
        public string ProductVersion { get; set; }

        [DataMemberAttribute(Name = "legacy")]
        public bool Legacy { get; set; }

        #region Methods

        public AppSeedInfo()
        {
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            // SeedId is also the empty Guid, so a new instance's SeedId equals that of any other
            // instance whose SeedId was never set.
            SeedId = new Guid();
            ProductVersion = "";
            Legacy = false;
        }


        public override bool Equals(object obj)
        {
            var other = obj as AppSeedInfo;

            if (other == null)
            {
                return false;
            }

            if (!base.Equals(other))
            {
                return false;
            }

            // Guid and bool compare by value. ProductVersion treats null as equal only to null,
            // and otherwise compares ordinally and case-sensitively.
            return SeedId.Equals(other.SeedId)
                && (ProductVersion == null ? other.ProductVersion == null : ProductVersion.Equals(other.ProductVersion))
                && Legacy.Equals(other.Legacy);
        }

        public override int GetHashCode()
        {
            var hashCode = base.GetHashCode();
            // Each member's hash is multiplied by 397 and then XORed in, with a null
            // ProductVersion contributing 0. Overflow wraps silently in the default unchecked
            // context.
            hashCode = hashCode ^ SeedId.GetHashCode() * 397;
            hashCode = hashCode ^ (ProductVersion != null ? ProductVersion.GetHashCode() : 0) * 397;
            hashCode = hashCode ^ Legacy.GetHashCode() * 397;

            return hashCode;
        }

        #endregion
    }
}
