using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Garvovex.Connectors.SDK.Common.Metadata;

namespace Garvovex.Connectors.SDK.Common.DataContracts
{
    /// <summary>
    /// One connection or select property: read from ConnectorMetadata.xml, sent to the UI as JSON.
    /// </summary>
    [DataContract]
    [XmlInclude(typeof(NameValuePairCollectionProperty)), XmlInclude(typeof(FileUploadProperty)), XmlInclude(typeof(RadioOptionsProperty))]
    public class Property
    {
        public Property()
        {
        }

        public Property(string name, string label)
        {
            Name = name;
            Label = label;
        }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "label", EmitDefaultValue = false)]
        public string Label { get; set; }

        /// <summary>The name shown for the current value (e.g. the title of the chosen source).</summary>
        [DataMember(Name = "displayName", EmitDefaultValue = false)]
        public string DisplayName { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }

        [DataMember(Name = "description", EmitDefaultValue = false)]
        public string Description { get; set; }

        [DataMember(Name = "inputType", EmitDefaultValue = false)]
        public string InputType { get; set; }

        [DataMember(Name = "isRequired")]
        public bool IsRequired { get; set; }

        /// <summary>Credential properties (user, password) are not written into the source connection string's log form.</summary>
        [DataMember(Name = "isCredential", EmitDefaultValue = false)]
        public bool IsCredential { get; set; }

        /// <summary>How the value goes into the source connection string.</summary>
        [DataMember(Name = "emit", EmitDefaultValue = false)]
        public EmitType Emit { get; set; }

        [XmlIgnore]
        [DataMember(Name = "inputOptions", EmitDefaultValue = false)]
        public OptionsList InputOptions { get; set; }

        /// <summary>The group the dialog shows the property in.</summary>
        [DataMember(Name = "groupName", EmitDefaultValue = false)]
        public string GroupName { get; set; }

        /// <summary>The source's (driver's) name for the property, when it differs from Name.</summary>
        [DataMember(Name = "nativeName", EmitDefaultValue = false)]
        public string NativeName { get; set; }

        [DataMember(Name = "styleName", EmitDefaultValue = false)]
        public string StyleName { get; set; }

        /// <summary>Properties shown under this one.</summary>
        [DataMember(Name = "subPropertyList", EmitDefaultValue = false)]
        public List<Property> SubPropertyList { get; set; }

        /// <summary>The property shows when each named property holds the value.</summary>
        [DataMember(Name = "attributeConditionList", EmitDefaultValue = false)]
        public List<NameValuePair> AttributeConditionList { get; set; }

        /// <summary>Commands the dialog runs for the property.</summary>
        [DataMember(Name = "commands", EmitDefaultValue = false)]
        public List<CommandInfo> Commands { get; set; }

        /// <summary>The order in which dependent properties are filled.</summary>
        [DataMember(Name = "dependencyIndex")]
        public int DependencyIndex { get; set; }

        /// <summary>Rule names and their arguments that the value must pass.</summary>
        [DataMember(Name = "validationRules", EmitDefaultValue = false)]
        public List<NameValuePair> ValidationRules { get; set; }

        /// <summary>The value is shared by all connections of the user rather than kept per connection.</summary>
        [DataMember(Name = "useSharedValue", EmitDefaultValue = false)]
        public bool UseSharedValue { get; set; }

        private string metadataTag;

        /// <summary>Tags that say what the property is for, comma separated (e.g. "database,OAuthClientSecret"); empty when it has none.</summary>
        [DataMember(Name = "metadataTag", EmitDefaultValue = false)]
        public string MetadataTag
        {
            get { return metadataTag ?? string.Empty; }
            set { metadataTag = value; }
        }

        public bool ShouldSerializeMetadataTag()
        {
            return !string.IsNullOrEmpty(metadataTag);
        }

        public bool HasMetadataTag(string tag)
        {
            return !string.IsNullOrEmpty(MetadataTag) && MetadataTag.Split(',').Any(t => string.Equals(t.Trim(), tag, System.StringComparison.OrdinalIgnoreCase));
        }

        public void AddMetadataTag(string tag)
        {
            if (!HasMetadataTag(tag)) MetadataTag = string.IsNullOrEmpty(MetadataTag) ? tag : MetadataTag + "," + tag;
        }

        public Property Clone()
        {
            var clone = (Property)MemberwiseClone();
            clone.InputOptions = InputOptions == null ? null : new OptionsList(InputOptions.Items)
            {
                CollectionProperty = InputOptions.CollectionProperty,
                Options = (InputOptions.Options ?? new List<RadioOption>()).Select(o => new RadioOption { Key = o.Key, Properties = (o.Properties ?? new List<Property>()).Select(op => op.Clone()).ToList() }).ToList(),
            };
            return clone;
        }
    }

    /// <summary>
    /// String: as name=value; DriverName, DatabaseName: as the driver or the database, which the
    /// connector writes in their own places; true_Changed, true_Unchanged: as a flag, whether or not
    /// the user changed it, and not as a request parameter.
    /// </summary>
    public enum EmitType
    {
        String,
        DriverName,
        DatabaseName,
        true_Changed,
        true_Unchanged
    }

    [DataContract]
    public class NameValuePair
    {
        public NameValuePair()
        {
        }

        /// <summary>A pair whose value is its name.</summary>
        public NameValuePair(string name) : this(name, name)
        {
        }

        public NameValuePair(string name, string value)
        {
            Name = name;
            Value = value;
        }

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "value")]
        public string Value { get; set; }
    }

    /// <summary>The items a selection dialog lists for a property, and the value to preselect (null for none).</summary>
    [DataContract]
    public class ItemsData
    {
        public ItemsData(IEnumerable<NameValuePair> items, string defaultValue = null)
        {
            Items = new List<NameValuePair>(items ?? new NameValuePair[0]);
            DefaultValue = defaultValue;
        }

        [DataMember(Name = "qItems")]
        public List<NameValuePair> Items { get; set; }

        [DataMember(Name = "defaultValue", EmitDefaultValue = false)]
        public string DefaultValue { get; set; }
    }

    /// <summary>
    /// The options of a select property: fixed items, or, with CollectionProperty set, items the
    /// dialog asks for (getInputOptions) under that name.
    /// </summary>
    [DataContract]
    public class OptionsList
    {
        public OptionsList()
        {
            Items = new List<NameValuePair>();
            Options = new List<RadioOption>();
        }

        public OptionsList(IEnumerable<NameValuePair> items)
        {
            Items = new List<NameValuePair>(items ?? new NameValuePair[0]);
            Options = new List<RadioOption>();
        }

        [DataMember(Name = "items")]
        public List<NameValuePair> Items { get; set; }

        [DataMember(Name = "collectionProperty", EmitDefaultValue = false)]
        public string CollectionProperty { get; set; }

        /// <summary>The options of a radio property, each with the properties that go with it.</summary>
        [DataMember(Name = "options")]
        public List<RadioOption> Options { get; set; }
    }

    /// <summary>One option of a radio property: the property's value that picks it, and the properties it brings.</summary>
    [DataContract]
    public class RadioOption
    {
        public RadioOption()
        {
            Properties = new List<Property>();
        }

        [DataMember(Name = "key")]
        public string Key { get; set; }

        [DataMember(Name = "properties")]
        public List<Property> Properties { get; set; }
    }

    /// <summary>A property (input type "radio") whose value is the key of one of its options.</summary>
    [DataContract]
    public class RadioOptionsProperty : Property
    {
        [XmlIgnore]
        public OptionsList OptionsList
        {
            get { return InputOptions ?? (InputOptions = new OptionsList()); }
            set { InputOptions = value; }
        }
    }

    /// <summary>Parameters the UI sends beside the fixed ones, by name.</summary>
    public class CustomParametersDictionary : Dictionary<string, string>
    {
        public string GetStringValue(string key, string defaultValue)
        {
            return key != null && TryGetValue(key, out var value) && value != null ? value : defaultValue;
        }
    }
}
