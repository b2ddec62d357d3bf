namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;
  using System.Collections.Generic;

  /// <summary>
  ///  Bookmark sorting order
  /// </summary>
  [ValueClass]
  public interface IBookmarkSortOrder
  {
    /// <summary>
    ///  True if ordered by bookmark name sorting order.
    /// </summary>
    [JsonProperty("qNameOrder")]
    bool NameOrder { get; set; }
    /// <summary>
    ///  True if ordered by bookmark creation date sorting order.
    /// </summary>
    [JsonProperty("qCreateTimeOrder")]
    bool CreateTimeOrder { get; set; }
    /// <summary>
    ///  True if ordered by bookmark last modified date sorting order.
    /// </summary>
    [JsonProperty("qRecallTimeOrder")]
    bool RecallTimeOrder { get; set; }
    /// <summary>
    ///  True if ordered by number of times bookmark has been recalled sorting order.
    /// </summary>
    [JsonProperty("qRecallCountOrder")]
    bool RecallCountOrder { get; set; }

    /// <summary>
    ///  True if ordered by user-defined sort order. If not empty, it will hold the indices of the set of bookmarks in this document.
    /// </summary>
    [JsonProperty("qInterOrder")]
    System.Collections.Generic.IEnumerable<int> InterOrder { get; set; }
  }
}
