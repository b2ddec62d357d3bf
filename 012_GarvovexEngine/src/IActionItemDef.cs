namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;
  using System;
  using System.Collections.Generic;

  /// <summary>
  ///  This structure defines an action.
  /// </summary>
  [ValueClass]
  [PropertiesFor("Garvovex.Engine.Legacy.ActionItem")]
  public interface IActionItemDef
  {
    /// <summary>
    ///  The type of ShortCutType.
    /// </summary>
    [JsonProperty("qType")]
    ShortcutType Type { get; set; }
    /// <summary>
    ///  Depends on ShortcutType.
    /// </summary>
    [JsonProperty("qParameters")]
    System.Collections.Generic.IEnumerable<StringExpr> Parameters { get; set; }
    /// <summary>
    ///  If ShortCutType = Type.GOTO_BOOKMARK, this property defines the state.
    /// </summary>
    [JsonProperty("qStateName")]
    StringExpr StateName { get; set; }
  }
}
