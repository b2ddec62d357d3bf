/*
 * Holds a variable entry: a numeric value, a flag for script creation and the variable's full
 * GenericVariableProperties, each in a plain backing field mapped to its JSON name.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class GenericVariableEntry : IGenericVariableEntry
    {
        /// <summary>
        /// Defaults to 0, so an unset Value reads as zero rather than as missing.
        /// </summary>
        private double _value;
        private bool _isScriptCreated;
        private GenericVariableProperties _properties;

        [JsonProperty("qValue")]
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        [JsonProperty("qIsScriptCreated")]
        public bool IsScriptCreated
        {
            get { return _isScriptCreated; }
            set { _isScriptCreated = value; }
        }

        [JsonProperty("qProperties")]
        public GenericVariableProperties Properties
        {
            get { return _properties; }
            set { _properties = value; }
        }
    }
}
