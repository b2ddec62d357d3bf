/*
 * Names a field and carries its expression text, with the two plain fields mapped to the JSON keys
 * qName and qExpr.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxFieldDescriptor: INxFieldDescriptor
    {
        private string _name;
        private string _expr;

        [JsonProperty("qName")]
        public string Name { get => _name; set => _name = value; }

        [JsonProperty("qExpr")]
        public string Expr { get => _expr; set => _expr = value; }
    }
}
