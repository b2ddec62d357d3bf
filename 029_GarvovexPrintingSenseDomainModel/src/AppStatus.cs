/*
 * Holds one status entry for an App as a data-contract object: a StatusType, an integer
 * StatusValue and a StatusMessage, all marked InCondensed together with App and ID. The
 * constructor sets only ID, the dates, ModifiedByUserName and StatusMessage, so StatusType and
 * StatusValue keep their zero defaults and App stays null. Equals and GetHashCode add the three
 * status members to the base comparison and the base hash.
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
    [Resource(Name = "AppStatus", FullName = "AppStatus")]
    public class AppStatus : AbstractRepositoryObject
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

        [DataMemberAttribute(Name = "app")]
        [InCondensed]
        public App App { get; set; }

        [DataMemberAttribute(Name = "statusType")]
        [InCondensed]
        public StatusTypeEnum StatusType { get; set; }

        [DataMemberAttribute(Name = "statusValue")]
        [InCondensed]
        public int StatusValue { get; set; }

        [DataMemberAttribute(Name = "statusMessage")]
        [InCondensed]
        public string StatusMessage { get; set; }

        #region Methods

        public AppStatus()
        {
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            // StatusType and StatusValue are not assigned, so StatusValue is 0 and StatusType
            // holds the enum's zero value whether or not StatusTypeEnum names it.
            StatusMessage = "";
        }


        public override bool Equals(object obj)
        {
            var other = obj as AppStatus;

            if (other == null)
            {
                return false;
            }

            if (!base.Equals(other))
            {
                return false;
            }

            // The enum and the int compare by value, and a null StatusMessage equals only another
            // null one. App is not compared, so statuses for different apps with the same values
            // count as equal if the base comparison agrees.
            return StatusType.Equals(other.StatusType)
                && StatusValue.Equals(other.StatusValue)
                && (StatusMessage == null ? other.StatusMessage == null : StatusMessage.Equals(other.StatusMessage));
        }

        public override int GetHashCode()
        {
            var hashCode = base.GetHashCode();
            // Each status member's hash is multiplied by 397 before the XOR, because * binds
            // tighter than ^. A null message contributes 0.
            hashCode = hashCode ^ StatusType.GetHashCode() * 397;
            hashCode = hashCode ^ StatusValue.GetHashCode() * 397;
            hashCode = hashCode ^ (StatusMessage != null ? StatusMessage.GetHashCode() : 0) * 397;

            return hashCode;
        }

        #endregion
    }
}
