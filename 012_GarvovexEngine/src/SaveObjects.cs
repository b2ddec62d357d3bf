/*
 * Value classes for saved table view layout data. Newtonsoft.Json maps each property to a name
 * with a "q" prefix.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace Garvovex.Engine
{
  /// <summary>
  /// Holds the position rectangle and caption of one saved table window.
  /// </summary>
  [ValueClass]
  public class TableViewTableWinSaveInfo : ITableViewTableWinSaveInfo
  {
    private Rect _pos;
    private string _caption;

    [JsonProperty("qPos")]
    public Rect Pos { get => _pos; set => _pos = value; }
    [JsonProperty("qCaption")]
    public string Caption { get => _caption; set => _caption = value; }
  }


  /// <summary>
  /// Holds the point position, table name and field names of one saved table view point.
  /// </summary>
  [ValueClass]
  public class TableViewBroomPointSaveInfo : ITableViewBroomPointSaveInfo
  {
    private Point _pos;
    private string _table;
    /// <summary>
    /// Fields stays null until it is set, so readers must allow for a missing list.
    /// </summary>
    private IEnumerable<string> _fields;

    [JsonProperty("qPos")]
    public Point Pos { get => _pos; set => _pos = value; }
    [JsonProperty("qTable")]
    public string Table { get => _table; set => _table = value; }
    [JsonProperty("qFields")]
    public IEnumerable<string> Fields { get => _fields; set => _fields = value; }
  }

  /// <summary>
  /// Holds the point position and field names of one saved connection point.
  /// </summary>
  [ValueClass]
  public class TableViewConnectionPointSaveInfo : ITableViewConnectionPointSaveInfo
  {
    private Point _pos;
    private IEnumerable<string> _fields;

    [JsonProperty("qPos")]
    public Point Pos { get => _pos; set => _pos = value; }
    [JsonProperty("qFields")]
    public IEnumerable<string> Fields { get => _fields; set => _fields = value; }
  }
}
