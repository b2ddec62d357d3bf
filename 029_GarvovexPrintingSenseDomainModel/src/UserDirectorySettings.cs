/*
 * Defines UserDirectorySettings, a data contract holding one named and categorised setting with a
 * setting type, a Secret flag and two value strings, Value and SecretValue. The constructor sets
 * every member except SecretValue, which stays null. Equals and GetHashCode cover the base
 * comparison plus all six setting members, so both value strings matter for equality.
 */
using System;
using System.Runtime.Serialization;
using Garvovex.Printing.Sense.Domain.Attributes;
using Garvovex.Printing.Sense.Domain.Model.Common;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Attributes;

namespace Garvovex.Printing.Sense.Domain.Model
{
    /// <summary>
    /// Resource FullName is UserDirectory.Settings and only ID is tagged InCondensed. The
    /// UserDirectorySettingType property serializes under the member name userDirectorySettingType.
    /// </summary>
    [DataContract]
    [Resource(Name = "Settings", FullName = "UserDirectory.Settings")]
    public class UserDirectorySettings : AbstractRepositoryObject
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
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Category
        /// </summary>
        [DataMember(Name = "category")]
        public string Category { get; set; }

        /// <summary>
        /// Type
        /// </summary>
        [DataMember(Name = "userDirectorySettingType")]
        public UserDirectorySettingTypeEnum UserDirectorySettingType { get; set; }

        /// <summary>
        /// Secret
        /// </summary>
        [DataMember(Name = "secret")]
        public bool Secret { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; set; }

        /// <summary>
        /// SecretValue
        /// </summary>
        [DataMember(Name = "secretValue")]
        public string SecretValue { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public UserDirectorySettings()
        {
            // ID starts as the all-zero Guid and the dates at SQLMinValue, as in the sibling
            // repository types.
            ID = new Guid();
            CreatedDate = DateTimeUtilities.SQLMinValue;
            ModifiedDate = DateTimeUtilities.SQLMinValue;
            ModifiedByUserName = "";
            Name = "";
            Category = "";
            // A new setting defaults to the String type, with Secret false and an empty Value.
            UserDirectorySettingType = UserDirectorySettingTypeEnum.String;
            Secret = false;
            // SecretValue is not set here, so it starts null. Two fresh settings still match on it
            // because the null guard in Equals treats null and null as equal, while null and an
            // empty string differ.
            Value = "";
        }

        /// <summary>
        /// Object equality check
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // A null argument or any object that is not a UserDirectorySettings becomes null here
            // and ends at return false.
            var item = obj as UserDirectorySettings;
            // Checks base.Equals, then Name, Category, the setting type, Secret, Value and
            // SecretValue in that order, and a false at any step drops to return false. Strings
            // are compared ordinally, so case matters.
            if (item != null)
                if (base.Equals(item))
                    if (Name == null ? item.Name == null : Name.Equals(item.Name))
                        if (Category == null ? item.Category == null : Category.Equals(item.Category))
                            if (UserDirectorySettingType.Equals(item.UserDirectorySettingType))
                                if (Secret.Equals(item.Secret))
                                    if (Value == null ? item.Value == null : Value.Equals(item.Value))
                                        return SecretValue == null ? item.SecretValue == null : SecretValue.Equals(item.SecretValue);
            // Reached for null, a non-settings object or the first mismatching member.
            return false;
        }

        public override int GetHashCode()
        {
            // Each compared member adds its hash times 397, or 0 for a null string, XOR-ed onto
            // the base hash. The null SecretValue of a fresh setting therefore adds 0.
            return base.GetHashCode() ^
                    ((Name != null ? Name.GetHashCode() : 0) * 397) ^
                    ((Category != null ? Category.GetHashCode() : 0) * 397) ^
                    // ReSharper disable NonReadonlyFieldInGetHashCode
                    UserDirectorySettingType.GetHashCode() * 397 ^
                    Secret.GetHashCode() * 397 ^
                    ((Value != null ? Value.GetHashCode() : 0) * 397) ^
                    ((SecretValue != null ? SecretValue.GetHashCode() : 0) * 397);
            // ReSharper restore NonReadonlyFieldInGetHashCode
        }
    }
}
