/*
 * Holds a variable layout of info, meta, a text value, a numeric value and a script-created flag.
 * Each is stored in the inherited AbstractStructure store under its JSON name, and LayoutFor pairs
 * the class by type name with GenericVariableProperties.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject]
    [ValueClass]
    [LayoutFor("Garvovex.Engine.GenericVariableProperties")]
    public class GenericVariableLayout : AbstractStructure, IGenericVariableLayout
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

        [JsonProperty("qMeta")]
        public NxMeta Meta
        {
            get
            {
                return Get<NxMeta>("qMeta");
            }
            set
            {
                Set<NxMeta>("qMeta", value);
            }
        }

        /// <summary>
        /// Text and Num are separate keys, so a layout can carry a string and a double side by
        /// side; setting one does not touch the other.
        /// </summary>
        [JsonProperty("qText")]
        public string Text
        {
            get
            {
                return Get<string>("qText");
            }
            set
            {
                Set<string>("qText", value);
            }
        }
        
        [JsonProperty("qNum")]
        public double Num
        {
            get
            {
                return Get<double>("qNum");
            }
            set
            {
                Set<double>("qNum", value);
            }
        }
        
        /// <summary>
        /// The same qIsScriptCreated name appears on GenericVariableEntry, where it sits in a plain
        /// field instead.
        /// </summary>
        [JsonProperty("qIsScriptCreated")]
        public bool IsScriptCreated
        {
            get
            {
                return Get<bool>("qIsScriptCreated");
            }
            set
            {
                Set<bool>("qIsScriptCreated", value);
            }
        }
    }
}
