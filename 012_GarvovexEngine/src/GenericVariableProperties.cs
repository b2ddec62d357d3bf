/*
 * Holds the definable settings of a variable in the inherited AbstractStructure store, keyed by
 * JSON name. These run from its name, comment and definition string to number presentation,
 * bookmark inclusion and constraints. PropertiesFor pairs it by type name with
 * GenericVariableLayout, and GenericVariableEntry embeds an instance of it. The constructor stores
 * one default, false for qIncludeInBookmark.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [PropertiesFor("Garvovex.Engine.GenericVariableLayout")]
    public class GenericVariableProperties : AbstractStructure, IGenericVariableProperties
    {
        [JsonProperty("qInfo")]
        public NxInfo Info
        {
            get
            {
                return Get<NxInfo>("qInfo");
            }
            set
            {
                Set<NxInfo>("qInfo", value);
            }
        }

        [JsonProperty("qMetaDef")]
        public NxMetaDef MetaDef
        {
            get
            {
                return Get<NxMetaDef>("qMetaDef");
            }
            set
            {
                Set<NxMetaDef>("qMetaDef", value);
            }
        }

        /// <summary>
        /// Name and Comment are both free strings; nothing here checks them for null or empty.
        /// </summary>
        [JsonProperty("qName")]
        public string Name
        {
            get
            {
                return Get<string>("qName");
            }
            set
            {
                Set<string>("qName", value);
            }
        }

        [JsonProperty("qComment")]
        public string Comment
        {
            get
            {
                return Get<string>("qComment");
            }
            set
            {
                Set<string>("qComment", value);
            }
        }

        [JsonProperty("qNumberPresentation")]
        public FieldAttributes  NumberPresentation
        {
            get
            {
                return Get<FieldAttributes>("qNumberPresentation");
            }
            set
            {
                Set<FieldAttributes>("qNumberPresentation", value);
            }
        }

        [JsonProperty("qIncludeInBookmark")]
        public bool IncludeInBookmark
        {
            get
            {
                return Get<bool>("qIncludeInBookmark");
            }
            set
            {
                Set<bool>("qIncludeInBookmark", value);
            }
        }

        /// <summary>
        /// Definition is kept as a raw string with no parsing here.
        /// </summary>
        [JsonProperty("qDefinition")]
        public string Definition
        {
            get
            {
                return Get<string>("qDefinition");
            }
            set
            {
                Set<string>("qDefinition", value);
            }
        }

        /// <summary>
        /// Constraints holds a GenericVariableConstraints object; nothing here creates one, so it
        /// stays unset until assigned.
        /// </summary>
        [JsonProperty("qConstraints")]
        public GenericVariableConstraints Constraints
        {
            get
            {
                return Get<GenericVariableConstraints>("qConstraints");
            }
            set
            {
                Set<GenericVariableConstraints>("qConstraints", value);
            }
        }

        /// <summary>
        /// Writing false explicitly puts a value under qIncludeInBookmark before any setter runs,
        /// so the key is present on every new instance instead of relying on how Get treats a
        /// missing key.
        /// </summary>
        public GenericVariableProperties()
        {
            Set<bool>("qIncludeInBookmark", false);
        }
    }
}
