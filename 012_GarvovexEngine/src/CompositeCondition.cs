namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  /// Condition for an alert. Nothing here links BookmarkId to an existing bookmark or checks it
  /// before sending.
  /// </summary>
  [ValueClass]
  public class CompositeCondition : ICompositeCondition
  {
    private ValueExpr _condition;
    /// <summary>
    ///  The text to be evaluated. Raw text without evaluation can be written as an expression according to the following example: ='Order Qty'.
    /// </summary>
    [JsonProperty("qCondition")]
    public ValueExpr Condition
    {
      get
      {
        return _condition;
      }
      set
      {
        _condition = value;
      }
    }

    /// <summary>
    /// Null is sent as given. An Offline condition needs this set, and the type does not enforce
    /// that.
    /// </summary>
    private string _bookmarkId;
    /// <summary>
    ///  The ID of bookmark with the condition. This property is optional, but must be defined for an Offline condition to be handled.
    /// </summary>
    [JsonProperty("qBookmarkId")]
    public string BookmarkId
    {
      get
      {
        return _bookmarkId;
      }
      set
      {
        _bookmarkId = value;
      }
    }

    /// <summary>
    /// Defaults to false like any bool field, so an unset condition is not evaluated for all clear.
    /// </summary>
    private bool _allClear;
    /// <summary>
    ///  The condition is to be evaluated for all clear.
    /// </summary>
    [JsonProperty("qAllClear")]
    public bool AllClear
    {
      get
      {
        return _allClear;
      }
      set
      {
        _allClear = value;
      }
    }
  }
}
