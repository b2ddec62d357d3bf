/*
 * Internal JSON shape for gradient coloring: a color list, a double list, a bool list and a limit
 * type string, under lowercase keys.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
    [ValueClass]
    internal interface IScriptGradientColorDef
    {  
      [JsonProperty("qcolors")]      IEnumerable<ScriptColorDef> colors { get; set; }     
      [JsonProperty("qlimits")]      IEnumerable<double> limits { get; set; }    
      [JsonProperty("qbreakTypes")]  IEnumerable<bool> breakTypes { get; set; }
      /// <summary>
      /// Kept as a plain string, so the interface itself places no limit on which values pass
      /// through serialization.
      /// </summary>
      [JsonProperty("qlimitType")]   string limitType { get; set; }
  }
}
