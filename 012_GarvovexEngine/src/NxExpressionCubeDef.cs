/*
 * Describes an expression cube as a condition plus a list of expressions. Each value is stored
 * through the base structure's Get and Set under the same key as its JSON name.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [JsonObject, ValueClass]
    public class NxExpressionCubeDef : AbstractStructure, INxExpressionCubeDef
    {
        [JsonProperty("qIf")]
        public ValueExpr If { get => Get<ValueExpr>("qIf"); set => Set("qIf", value); }

        [JsonProperty("qExpression")]
        public IEnumerable<NxExpressionCubeExpr> Expression { get => Get<IEnumerable<NxExpressionCubeExpr>>("qExpression"); set => Set("qExpression", value); }

        public NxExpressionCubeDef()
        {
            // Gives a new instance an empty expression list before any caller or JSON sets one;
            // qIf gets no such default.
            Set("qExpression", Enumerable.Empty<NxExpressionCubeExpr>());
        }
    }
}
