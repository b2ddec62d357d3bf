using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SDK.Common.DataContracts
{
    /// <summary>
    /// A change an editor controller asks the dialog to make to one control, found by its id.
    /// </summary>
    [DataContract]
    public class PropertyUpdateInfo
    {
        [DataMember(Name = "id")]
        public string PropertyId { get; set; }

        /// <summary>"value", "selectList" or "attribute".</summary>
        [DataMember(Name = "updateType")]
        public string UpdateType { get; set; }

        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "complexValue", EmitDefaultValue = false)]
        public string ComplexValue { get; set; }

        [DataMember(Name = "attributeName", EmitDefaultValue = false)]
        public string AttributeName { get; set; }

        [DataMember(Name = "items", EmitDefaultValue = false)]
        public List<NameValuePair> Items { get; set; }
    }

    /// <summary>Sets a text attribute of a control, e.g. its "value".</summary>
    [DataContract]
    public class StringAttributePropertyUpdateInfo : PropertyUpdateInfo
    {
        public StringAttributePropertyUpdateInfo(string propertyId, string attributeName, string value)
        {
            PropertyId = propertyId;
            // This update type matches the one CreateBooleanAttributeUpdate sets.
            UpdateType = "attribute";
            AttributeName = attributeName;
            Value = value;
        }
    }

    /// <summary>Sets a boolean attribute of a control, e.g. "isEnabled".</summary>
    [DataContract]
    public class BooleanAttributePropertyUpdateInfo : StringAttributePropertyUpdateInfo
    {
        /// <summary>
        /// The value is written as lower-case "true" or "false", not as bool.ToString gives it.
        /// </summary>
        public BooleanAttributePropertyUpdateInfo(string propertyId, string attributeName, bool value) : base(propertyId, attributeName, value ? "true" : "false")
        {
        }
    }

    public static class PropertyUpdateInfoFactory
    {
        public static PropertyUpdateInfo CreateValueUpdate(string propertyId, string value, string complexValue = null)
        {
            // A null complexValue is left out of the JSON.
            return new PropertyUpdateInfo { PropertyId = propertyId, UpdateType = "value", Value = value, ComplexValue = complexValue };
        }

        public static PropertyUpdateInfo CreateSelectListUpdate(string propertyId, List<NameValuePair> items, string selectedValue = null)
        {
            // The list is not copied; changes to it before sending still show. A null
            // selectedValue is left out of the JSON.
            return new PropertyUpdateInfo { PropertyId = propertyId, UpdateType = "selectList", Items = items, Value = selectedValue };
        }

        public static PropertyUpdateInfo CreateBooleanAttributeUpdate(string propertyId, string attributeName, bool value)
        {
            // This gives the same fields as BooleanAttributePropertyUpdateInfo, but as the base
            // type.
            return new PropertyUpdateInfo { PropertyId = propertyId, UpdateType = "attribute", AttributeName = attributeName, Value = value ? "true" : "false" };
        }
    }

    [DataContract]
    public class UserNotificationInfo : IUserNotificationInfo
    {
        public UserNotificationInfo(string title, string message)
        {
            Title = title;
            Message = message;
        }

        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
