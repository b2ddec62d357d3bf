using System.Collections.Generic;


namespace Garvovex.Engine
{
  /// <summary>
  /// Used in GetBookmarkList.
  /// RecallCountOrder, RecallTimeOrder and CreateTimeOrder can not be combined.
  /// If none of them is true then user defined order will be used.
  /// Note that in the bookmark dialogue, the list is always naturally sorted.
  /// @version v11.2.1
  /// </summary>
  [ValueClass]
  public class BookmarkSortOrder : IBookmarkSortOrder
  {
    /// <summary>
    /// Sort on name.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qNameOrder")]
    public bool NameOrder
    {
      get { return _nameOrder; }
      set { _nameOrder = value; }
    }
    /// <summary>
    /// NameOrder is the only sort flag that defaults to true.
    /// </summary>
    private bool _nameOrder = true;

    /// <summary>
    /// Sort on creation time, newest first.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qCreateTimeOrder")]
    public bool CreateTimeOrder
    {
      get { return _createTimeOrder; }
      set { _createTimeOrder = value; }
    }
    /// <summary>
    /// The class summary says this flag, RecallTimeOrder and RecallCountOrder are mutually
    /// exclusive, but the setters do not check this; setting several is passed through as is.
    /// </summary>
    private bool _createTimeOrder;

    /// <summary>
    /// Sort on last usage time, last usage first.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qRecallTimeOrder")]
    public bool RecallTimeOrder
    {
      get { return _recallTimeOrder; }
      set { _recallTimeOrder = value; }
    }
    private bool _recallTimeOrder;

    /// <summary>
    /// Sort on number of usages, most usages first.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qRecallCountOrder")]
    public bool RecallCountOrder
    {
      get { return _recallCountOrder; }
      set { _recallCountOrder = value; }
    }
    private bool _recallCountOrder;

    /// <summary>
    /// User defined order is used if all others are false. This list of Nx_ids names, other bookmarks are excluded.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qInterOrder")]
    public IEnumerable<int> InterOrder
    {
      get { return _interOrder; }
      set { _interOrder = value; }
    }
    /// <summary>
    /// Null by default; the user defined order applies only when all the sort flags are false,
    /// including NameOrder, which starts as true.
    /// </summary>
    private IEnumerable<int> _interOrder;
  }
}
