/*
 * Internal JSON shape for a script-defined measure, grouping identity, text, tags, expressions and
 * nested coloring, gradient and format objects under lowercase keys with a leading q.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
    [ValueClass]
    internal interface IScriptMeasureDef
    {  
      [JsonProperty("qid")]             string id { get; set; }     
      [JsonProperty("qdescription")]    string description { get; set; }    
      [JsonProperty("qtags")]           IEnumerable<string> tags { get; set; }
      [JsonProperty("qlabelExpression")]string labelExpression { get; set; }
      [JsonProperty("qcoloring")]       ScriptColorDef coloring { get; set; }
      /// <summary>
      /// Gradient data nests as its own ScriptGradientColorDef object beside the single coloring
      /// value, so both can be present at once.
      /// </summary>
      [JsonProperty("qgradient")]       ScriptGradientColorDef gradient { get; set; }
      [JsonProperty("qexpression")]     string expression { get; set; } 
      [JsonProperty("qformat")]         ScriptFormatDef format { get; set; } 
  }
}
