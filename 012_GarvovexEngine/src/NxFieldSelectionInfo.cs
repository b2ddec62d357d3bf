/*
 * Pairs a field name with its selection mode for JSON, under qName and qFieldSelectionMode.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxFieldSelectionInfo: INxFieldSelectionInfo
    {
        private string _name;
        /// <summary>
        /// Starts as the enum's zero value until a caller or JSON sets it.
        /// </summary>
        private NxFieldSelectionMode _fieldSelectionMode;

        [JsonProperty("qName")]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("qFieldSelectionMode")]
        public NxFieldSelectionMode FieldSelectionMode { get => _fieldSelectionMode; set => _fieldSelectionMode = value; }
    }
}
