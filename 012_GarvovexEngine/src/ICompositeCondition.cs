namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  ///  Specifies a condition to be evaluated in relation to an alert.
  /// </summary>
  [ValueClass]
  public interface ICompositeCondition
  {
    /// <summary>
    ///  The text to be evaluated. Raw text without evaluation can be written as an expression according to the following example: ='Order Qty'.
    /// </summary>
    [JsonProperty("qCondition")]
    ValueExpr Condition { get; set; }
    /// <summary>
    ///  The ID of bookmark with the condition. This property is optional, but must be defined for an Offline condition to be handled.
    /// </summary>
    [JsonProperty("qBookmarkId")]
    string BookmarkId { get; set; }
    /// <summary>
    ///  The condition is to be evaluated for all clear.
    /// </summary>
    [JsonProperty("qAllClear")]
    bool AllClear { get; set; }
  }
}
