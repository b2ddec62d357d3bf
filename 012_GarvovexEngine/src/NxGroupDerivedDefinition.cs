/*
 * Defines a derived group by its name, its grouping kind and the names of derived field
 * definitions, all mapped to q-prefixed JSON keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxGroupDerivedDefinition: INxGroupDerivedDefinition
    {
        private string _name;
        private NxGrpType _grouping;
        /// <summary>
        /// Holds names as plain strings rather than definition objects, and starts null.
        /// </summary>
        private IEnumerable<string> _fieldDerivedDefinitionNames;

        [JsonProperty("qName")]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("qGrouping")]
        public NxGrpType Grouping { get => _grouping; set => _grouping = value; }

        [JsonProperty("qFieldDerivedDefinitionNames")]
        public IEnumerable<string> FieldDerivedDefinitionNames { get => _fieldDerivedDefinitionNames; set => _fieldDerivedDefinitionNames = value; }
    }
}
