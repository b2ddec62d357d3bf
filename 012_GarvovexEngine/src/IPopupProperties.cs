/*
 * Wraps a single popup layout under the JSON key qLayout.
 */
using Garvovex.Engine.Internal;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
  [ValueClass]
  public interface IPopupProperties
  {
    [JsonProperty("qLayout")]
    PopupLayoutDef Layout { get; set; }
  }

}
