/*
 * Holds one cube expression, its definition text and number format, each kept through the base Get
 * and Set under its JSON key.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject, ValueClass]
    public class NxExpressionCubeExpr : AbstractStructure, INxExpressionCubeExpr
    {
        [JsonProperty("qDef")]
        public string Def { get => Get<string>("qDef"); set => Set("qDef", value); }

        [JsonProperty("qNumFormat")]
        public FieldAttributes NumFormat { get => Get<FieldAttributes>("qNumFormat"); set => Set("qNumFormat", value); }
    }
}
