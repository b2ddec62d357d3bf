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
    ///     AppContentQuota domain model
    /// </summary>
    [DataContract]
    [Resource(Name = "AppContentQuota", FullName = "AppContentQuota")]
    public class AppContentQuota : AbstractRepositoryObject
    {
        /// <summary>
        /// Defaults mirror an unsaved resource: empty Guid, SQL minimum dates so the value fits a
        /// SQL datetime column, and empty lists rather than null.
        /// </summary>
        public AppContentQuota()
        {
            ID = default(Guid);
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            CustomProperties = new List<CustomPropertyValue>();
            // -1 is the initial value for both size limits, distinct from any real byte count of
            // zero or more.
            MaxFileSize = -1;
            MaxLibrarySize = -1;
        }

        /// <summary>
        ///     Unique identifier
        /// </summary>
        [InCondensed]
        [DataMember(Name = "id")]
        public override Guid ID { get; set; }

        /// <summary>
        ///     Resource creation timestamp
        /// </summary>
        [DataMember(Name = "createdDate")]
        public override DateTime CreatedDate { get; set; }

        /// <summary>
        ///     Last resource modification timestamp
        /// </summary>
        [DataMember(Name = "modifiedDate")]
        public override DateTime ModifiedDate { get; set; }

        /// <summary>
        ///     Name of the modifying user
        /// </summary>
        [DataMember(Name = "modifiedByUserName")]
        public override string ModifiedByUserName { get; set; }

        /// <summary>
        ///     Collection of user defined custom properties
        /// </summary>
        [DataMember(Name = "customProperties")]
        public List<CustomPropertyValue> CustomProperties { get; set; }

        /// <summary>
        ///     Max size, in bytes, per uploaded file in the app.
        /// </summary>
        [InCondensed]
        [DataMember(Name = "maxFileSize")]
        public long MaxFileSize { get; set; }

        /// <summary>
        ///     Max size, in bytes, for all files in the app.
        /// </summary>
        [InCondensed]
        [DataMember(Name = "maxLibrarySize")]
        public long MaxLibrarySize { get; set; }

        /// <summary>
        /// Equality is base repository fields plus both size limits; CustomProperties is not
        /// compared, so two quotas differing only in properties are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            AppContentQuota a = obj as AppContentQuota;
            if (a != null && Equals((AbstractRepositoryObject) a))
            {
                if (MaxFileSize.Equals(a.MaxFileSize))
                {
                    return MaxLibrarySize.Equals(a.MaxLibrarySize);
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Both limits use the same multiplier, so swapping equal values between MaxFileSize
            // and MaxLibrarySize cancels out; e.g. 10 and 20 hash the same as 20 and 10. Equal
            // objects still hash equally.
            return base.GetHashCode() ^ (MaxFileSize.GetHashCode() * 397) ^
                   (MaxLibrarySize.GetHashCode() * 397);
        }
    }
}
