/*
 * Describes one field for JSON exchange: its name and readable name, a cardinal count, tags,
 * derived field data and a set of boolean flags. Every property reads and writes the base
 * structure through Get and Set using the same string as its JsonProperty name. When a property is
 * renamed or added, the two strings must be kept in step. The constructor only seeds the tag list.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject, ValueClass]
    public class NxFieldDescription : AbstractStructure, INxFieldDescription
    {
        [JsonProperty("qIsSemantic")]
        public bool IsSemantic { get => Get<bool>("qIsSemantic"); set => Set("qIsSemantic", value); }

        [JsonProperty("qIsHidden")]
        public bool IsHidden { get => Get<bool>("qIsHidden"); set => Set("qIsHidden", value); }

        [JsonProperty("qIsSystem")]
        public bool IsSystem { get => Get<bool>("qIsSystem"); set => Set("qIsSystem", value); }

        [JsonProperty("qAndMode")]
        public bool AndMode { get => Get<bool>("qAndMode"); set => Set("qAndMode", value); }

        [JsonProperty("qName")]
        public string Name { get => Get<string>("qName"); set => Set("qName", value); }

        /// <summary>
        /// Stored as an int under qCardinal, and nothing here checks its range.
        /// </summary>
        [JsonProperty("qCardinal")]
        public int Cardinal { get => Get<int>("qCardinal"); set => Set("qCardinal", value); }

        [JsonProperty("qTags")]
        public IEnumerable<string> Tags { get => Get<IEnumerable<string>>("qTags"); set => Set("qTags", value); }

        [JsonProperty("qIsDefinitionOnly")]
        public bool IsDefinitionOnly { get => Get<bool>("qIsDefinitionOnly"); set => Set("qIsDefinitionOnly", value); }

        [JsonProperty("qDerivedFieldData")]
        public NxDerivedFieldDescriptionList DerivedFieldData { get => Get<NxDerivedFieldDescriptionList>("qDerivedFieldData"); set => Set("qDerivedFieldData", value); }

        [JsonProperty("qIsDetail")]
        public bool IsDetail { get => Get<bool>("qIsDetail"); set => Set("qIsDetail", value); }

        [JsonProperty("qIsImplicit")]
        public bool IsImplicit { get => Get<bool>("qIsImplicit"); set => Set("qIsImplicit", value); }

        [JsonProperty("qReadableName")]
        public string ReadableName { get => Get<string>("qReadableName"); set => Set("qReadableName", value); }

        public NxFieldDescription()
        {
            // An empty sequence is stored first, so Tags holds a value even when the JSON carries
            // no qTags. No other property gets a default here.
            Set("qTags", Enumerable.Empty<string>());
        }
    }
}
