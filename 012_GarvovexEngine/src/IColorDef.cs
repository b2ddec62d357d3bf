namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  ///  Definition of a color.
  /// </summary>
  [ValueClass]
  public interface IColorDef
  {
    /// <summary>
    ///  Specifies a constant color.
    /// </summary>
    [JsonProperty("qCol")]
    Color Col { get; set; }
    /// <summary>
    ///  Specifies if the color is static or calculated.
    /// </summary>
    [JsonProperty("qIsCalculated")]
    bool IsCalculated { get; set; }
    /// <summary>
    ///  Specifies a calculated color, when qIsCalculated is True.
    /// </summary>
    [JsonProperty("qColorExpr")]
    ValueExpr ColorExpr { get; set; }
  }
}
