/*
 * Defines a derived field by name, expression text and tags, with the three plain fields
 * serialized as qName, qExpression and qTags.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxFieldDerivedDefinition: INxFieldDerivedDefinition
    {
        private string _name;
        private string _expression;
        /// <summary>
        /// Left null by default, unlike the types here whose constructors seed tag lists with empty
        /// sequences.
        /// </summary>
        private IEnumerable<string> _tags;

        [JsonProperty("qName")]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("qExpression")]
        public string Expression { get => _expression; set => _expression = value; }

        [JsonProperty("qTags")]
        public IEnumerable<string> Tags { get => _tags; set => _tags = value; }
    }
}
