using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.JSON;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Garvovex.Connectors.SDK.Common.DataContracts
{
    /// <summary>A property whose value is a list of name/value pairs (input type "keyvaluepairs", e.g. advanced driver options).</summary>
    [DataContract]
    public class NameValuePairCollectionProperty : Property
    {
        public NameValuePairCollectionProperty()
        {
            NameValuePairs = new List<NameValuePair>();
        }

        public NameValuePairCollectionProperty(string name, string label) : base(name, label)
        {
            NameValuePairs = new List<NameValuePair>();
        }

        [DataMember(Name = "nameValuePairs")]
        public List<NameValuePair> NameValuePairs { get; set; }
    }

    /// <summary>An uploaded file property (input type "fileupload"): each pair is a file name and its content in Base64.</summary>
    [DataContract]
    public class FileUploadProperty : NameValuePairCollectionProperty
    {
        public FileUploadProperty()
        {
        }

        public FileUploadProperty(string name, string label) : base(name, label)
        {
        }

        [DataMember(Name = "allowMultipleFiles")]
        public bool AllowMultipleFiles { get; set; }

        [DataMember(Name = "buttonLabelText", EmitDefaultValue = false)]
        public string ButtonLabelText { get; set; }

        /// <summary>The accepted extensions, e.g. "*.*".</summary>
        [DataMember(Name = "fileExtensions", EmitDefaultValue = false)]
        public string FileExtensions { get; set; }

        [DataMember(Name = "totalFileSizeLimit")]
        public int TotalFileSizeLimit { get; set; }
    }

    /// <summary>
    /// The values of a connection's properties by name, and apart from them the pairs of its
    /// name/value pair properties, which a plain map cannot carry.
    /// </summary>
    public class PropertyValues
    {
        public PropertyValues()
        {
            Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            NameValuePairs = new Dictionary<string, List<NameValuePair>>(StringComparer.OrdinalIgnoreCase);
        }

        public IDictionary<string, string> Values { get; private set; }

        public IDictionary<string, List<NameValuePair>> NameValuePairs { get; private set; }

        /// <summary>
        /// The pairs as JSON, encrypted for this user on this machine (DPAPI) and Base64 encoded,
        /// since they may hold secrets (driver options, uploaded files); null when there are none.
        /// </summary>
        public string GetEncryptedNameValuePairsString()
        {
            if (NameValuePairs.Count == 0) return null;
            return Encryption.UserDataProtection.Protect(JsonUtils.ToJson(NameValuePairs));
        }

        /// <summary>The pairs of a string made by GetEncryptedNameValuePairsString; empty for null or empty.</summary>
        public static IDictionary<string, List<NameValuePair>> DecryptNameValuePairs(string encryptedNameValuePairs)
        {
            var result = new Dictionary<string, List<NameValuePair>>(StringComparer.OrdinalIgnoreCase);
            if (string.IsNullOrEmpty(encryptedNameValuePairs)) return result;
            var json = Encryption.UserDataProtection.Unprotect(encryptedNameValuePairs);
            foreach (var pair in JsonUtils.ParseJson<Dictionary<string, List<NameValuePair>>>(json) ?? new Dictionary<string, List<NameValuePair>>())
            {
                result[pair.Key] = pair.Value ?? new List<NameValuePair>();
            }
            return result;
        }
    }

    /// <summary>Reads a property in JSON as the type its input type says ("keyvaluepairs", "fileupload", "radio").</summary>
    public class PropertyJsonConverter : JsonConverter
    {
        public override bool CanWrite => false;

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Property);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            var json = JObject.Load(reader);
            var inputType = (string)json["inputType"];
            Property property = inputType == "fileupload" ? new FileUploadProperty()
                : inputType == "keyvaluepairs" ? new NameValuePairCollectionProperty()
                : inputType == "radio" ? new RadioOptionsProperty()
                : new Property();
            serializer.Populate(json.CreateReader(), property);
            return property;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
