using System.Collections.Generic;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.DataContracts;

namespace Garvovex.Connectors.SDK.Common.Metadata
{
    public interface IConnectionProperties
    {
        string UserId { get; }
        List<Property> PropertiesList { get; }
        Property GetConnectionProperty(string name);
        /// <summary>The source configuration the values belong to, or null.</summary>
        string SetKey { get; }
        Property GetConnectionPropertyByMetadataTag(string tag);
    }

    public interface IUserNotificationInfo
    {
        string Title { get; }
        string Message { get; }
    }

    /// <summary>How a source quotes names, and which words it reserves.</summary>
    [DataContract]
    public class SourceInfoMetadata
    {
        public SourceInfoMetadata()
        {
            Keywords = new List<string>();
            CustomData = new Dictionary<string, string>();
        }

        [DataMember(Name = "delimiterStart")]
        public string DelimiterStart { get; set; }

        [DataMember(Name = "delimiterEnd")]
        public string DelimiterEnd { get; set; }

        [DataMember(Name = "specialCharacters")]
        public string SpecialCharacters { get; set; }

        [DataMember(Name = "keywords")]
        public List<string> Keywords { get; private set; }

        /// <summary>What a name must match to go unquoted.</summary>
        [DataMember(Name = "regexPattern", EmitDefaultValue = false)]
        public string RegexPattern { get; set; }

        /// <summary>The source's other settings by name, e.g. "CombineQualifiers".</summary>
        [DataMember(Name = "customData")]
        public Dictionary<string, string> CustomData { get; private set; }

        /// <summary>CustomData's CombineQualifiers: the qualifiers and the name are quoted as one ("[db.owner.table]").</summary>
        public bool CombineQualifiers => CustomData.TryGetValue("CombineQualifiers", out var value) && bool.TryParse(value, out var combine) && combine;

        /// <summary>Quotes a name holding a special character, a space or a keyword.</summary>
        public string QuoteName(string name)
        {
            bool quote = name.IndexOf(' ') >= 0 || Keywords.Contains(name.ToUpperInvariant())
                || (SpecialCharacters != null && name.IndexOfAny(SpecialCharacters.ToCharArray()) >= 0);
            return quote ? DelimiterStart + name + DelimiterEnd : name;
        }
    }

    [DataContract]
    public class DatabaseInfo
    {
        public DatabaseInfo(string name)
        {
            Name = name;
        }

        [DataMember(Name = "qName")]
        public string Name { get; set; }

        [DataMember(Name = "qIsDefault")]
        public bool IsDefault { get; set; }
    }

    /// <summary>What a select needs chosen before it can be built.</summary>
    public enum SelectPrerequisiteType
    {
        None,
        Catalog,
        Owner,
        GeneratesStatement,
        OwnerRequired,
        OwnerOrDatabaseRequired,
        OwnerAndDatabaseRequired
    }
}

namespace Garvovex.Connectors.SDK.Common.Services
{
    public class GetOwnerMetadataParameters
    {
        public string ContainerName { get; set; }
        public CustomParametersDictionary CustomParameters { get; set; } = new CustomParametersDictionary();

        /// <summary>Takes the database from the "database" custom parameter.</summary>
        public static GetOwnerMetadataParameters Create(CustomParametersDictionary parameters)
        {
            return new GetOwnerMetadataParameters { ContainerName = parameters?.GetStringValue("database", null), CustomParameters = parameters ?? new CustomParametersDictionary() };
        }
    }

    public class GetTableMetadataParameters
    {
        public string ContainerName { get; set; }
        public string OwnerName { get; set; }
        public CustomParametersDictionary CustomParameters { get; set; } = new CustomParametersDictionary();
    }

    public class GetFieldMetadataParameters
    {
        public string ContainerName { get; set; }
        public string OwnerName { get; set; }
        public string TableName { get; set; }
        public CustomParametersDictionary CustomParameters { get; set; } = new CustomParametersDictionary();
        /// <summary>The table's select properties, when the query gives any.</summary>
        public List<Property> TableProperties { get; set; } = new List<Property>();
    }
}
