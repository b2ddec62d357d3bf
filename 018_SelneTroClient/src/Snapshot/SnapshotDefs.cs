using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication.IO;

namespace SelneTro.Client.Snapshot
{
  /// <summary>
  /// List definition for snapshots. The inherited bookmark-list definition carries the list type
  /// and a template whose values are paths into each snapshot's properties.
  /// </summary>
  [Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
  [PropertiesFor("SelneTro.Client.Snapshot.SnapshotObjectViewList")]
  public class SnapshotObjectViewListDef : BookmarkListDef, ISnapshotObjectViewListDef
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SnapshotObjectViewListDef" /> class.
    /// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
    /// </summary>
    public SnapshotObjectViewListDef()
    {
			// The template's values are path strings, not data. Each one points into a snapshot's
			// properties, and the list layout fills SnapshotObjectView under the same keys.
			Set("qData", new SnapshotObjectViewDef());
			// Same string that Snapshot registers as its subtype, so the list and the object type
			// must change together.
			Set("qType", "snapshot");
    }

    #endregion

    #region Properties

		/// <summary>
		/// Replacing this drops the path template set in the constructor. A new value has to list
		/// every key the layout should return.
		/// </summary>
		[JsonProperty("qData")]
		public SnapshotObjectViewDef Data
		{
			get
			{
				return Get<SnapshotObjectViewDef>("qData");
			}
			set
			{
				Set("qData", value);
			}
		}
		[JsonProperty("qType")]
		public string Type
		{
			get
			{
				return Get<string>("qType");
			}
			set
			{
				Set("qType", value);
			}
		}
		
		#endregion
  }
	
	/// <summary>
	/// <para>
	/// Represents a snapshot, inserted in a storytelling sheet.
	/// </para>
	/// </summary>
	[Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
	[PropertiesFor("SelneTro.Client.Snapshot.SnapshotObjectView")]
	public class SnapshotObjectViewDef : JsonObject, ISnapshotObjectViewDef
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SnapshotObjectViewDef" /> class.
		/// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
		/// </summary>
		public SnapshotObjectViewDef()
		{
			// Each path mirrors a key of SnapshotProperties. For example, "/qMetaDef/title" reads
			// MetaDef's title. Renaming a key on either side breaks the mapping without any error.
			Set("libraryTitle", "/qMetaDef/title");
			Set("description", "/qMetaDef/description");
			Set("title", "/title");
			Set("sourceObjectId", "/sourceObjectId");
			Set("visualizationType", "/visualizationType");
			// The value here is the path "/timestamp". That is why Timestamp below is a string
			// while the layout reads it as a float.
			Set("timestamp", "/timestamp");
			Set("snapshotData", "/snapshotData");
			// Like Timestamp, this holds a path string rather than a bool. SnapshotObjectView
			// reads the result as bool.
			Set("isClone", "/isClone");
		}
		#endregion

		#region Properties

		/// <summary>
		/// <para>
		/// Specifies the title of the bookmark.
		/// </para>
		/// </summary>
		[JsonProperty("libraryTitle")]
		public string LibraryTitle
		{
			get
			{
				return Get<string>("libraryTitle");
			}
			set
			{
				Set("libraryTitle", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the description of the bookmark.
		/// </para>
		/// </summary>
		[JsonProperty("description")]
		public string Description
		{
			get
			{
				return Get<string>("description");
			}
			set
			{
				Set("description", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the title of the snapshot.
		/// </para>
		/// </summary>
		[JsonProperty("title")]
		public string Title
		{
			get
			{
				return Get<string>("title");
			}
			set
			{
				Set("title", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the id of the object from which the snapshot is created.
		/// </para>
		/// </summary>
		[JsonProperty("sourceObjectId")]
		public string SourceObjectId
		{
			get
			{
				return Get<string>("sourceObjectId");
			}
			set
			{
				Set("sourceObjectId", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the visualization type of the snapshot. Can be any GarvovexView object type, including <b>garvovex-classic-container</b>.
		/// </para>
		/// </summary>
		[JsonProperty("visualizationType")]
		public string VisualizationType
		{
			get
			{
				return Get<string>("visualizationType");
			}
			set
			{
				Set("visualizationType", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the creation date and time of the snapshot as a JavaScript timestamp.
		/// </para>
		/// </summary>
		[JsonProperty("timestamp")]
		public string Timestamp
		{
			// Holds a path, not a time. Assigning a date string redirects the lookup instead of
			// setting a value.
			get
			{
				return Get<string>("timestamp");
			}
			set
			{
				Set("timestamp", value);
			}
		}

		/// <summary>
		/// <para>
		/// Stores the object data of the snapshot.
		/// </para>
		/// </summary>
		[JsonProperty("snapshotData")]
		public string SnapshotData
		{
			// Typed string because it is the path "/snapshotData". The resolved value comes back
			// as a SnapshotData object in SnapshotObjectView.
			get
			{
				return Get<string>("snapshotData");
			}
			set
			{
				Set("snapshotData", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies whether the snapshot was made from an object that is a clone.
		/// </para>
		/// </summary>
		[JsonProperty("isClone")]
		public string IsClone
		{
			get
			{
				return Get<string>("isClone");
			}
			set
			{
				Set("isClone", value);
			}
		}

		#endregion
	}

  /// <summary>
  /// <para>
  /// Represents a snapshot, inserted in a storytelling sheet.
  /// </para>
  /// </summary>
  [Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
  [PropertiesFor("SelneTro.Client.Snapshot.SnapshotLayout")]
  public class SnapshotProperties : GenericBookmarkProperties, ISnapshotProperties
  {
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SnapshotProperties" /> class.
    /// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
    /// </summary>
    public SnapshotProperties()
    {
			// Every key except timestamp gets a default, so a new snapshot serializes with empty
			// strings, fresh nested objects and isClone false rather than missing values.
			Set("qMetaDef", new MetaAttributesDef());
			// Empty strings, not null, so readers of these keys get "" on a fresh instance.
			Set("title", "");
			Set("sheetId", "");
			// Builds the whole nested tree (object, content, parent and their sizes) so callers
			// can set deep fields without null checks.
			Set("snapshotData", new SnapshotDataDef());
			Set("visualizationType", "");
			Set("sourceObjectId", "");
			Set("isClone", false);
    }

    #endregion

    #region Properties

		/// <summary>
		/// The list template reads "/qMetaDef/title" and "/qMetaDef/description" from here.
		/// Replacing it with null leaves those list entries without a value.
		/// </summary>
		[JsonProperty("qMetaDef")]
		public MetaAttributesDef MetaDef
		{
			get
			{
				return Get<MetaAttributesDef>("qMetaDef");
            }
			set
			{
				Set("qMetaDef", value);
			}
		}
		[JsonProperty("title")]
		public string Title
		{
			get
			{
				return Get<string>("title");
			}
			set
			{
				Set("title", value);
			}
		}
		[JsonProperty("sheetId")]
		public string SheetId
		{
			get
			{
				return Get<string>("sheetId");
			}
			set
			{
				Set("sheetId", value);
			}
		}
		[JsonProperty("snapshotData")]
		public SnapshotDataDef SnapshotData
		{
			get
			{
				return Get<SnapshotDataDef>("snapshotData");
			}
			set
			{
				Set("snapshotData", value);
			}
		}
		[JsonProperty("visualizationType")]
		public string VisualizationType
		{
			get
			{
				return Get<string>("visualizationType");
			}
			set
			{
				Set("visualizationType", value);
			}
		}
		/// <summary>
		/// No default is seeded in the constructor, so what a fresh instance returns comes from
		/// Get&lt;float&gt; on a missing key.
		/// </summary>
		[JsonProperty("timestamp")]
		public float Timestamp
		{
			get
			{
				return Get<float>("timestamp");
			}
			set
			{
				Set("timestamp", value);
			}
		}
		[JsonProperty("sourceObjectId")]
		public string SourceObjectId
		{
			get
			{
				return Get<string>("sourceObjectId");
			}
			set
			{
				Set("sourceObjectId", value);
			}
		}
		[JsonProperty("isClone")]
		public bool IsClone
		{
			get
			{
				return Get<bool>("isClone");
			}
			set
			{
				Set("isClone", value);
			}
		}
		
		#endregion
  }
	
	/// <summary>
	/// Captured view state of the source chart. Only the three nested objects are seeded; the four
	/// scalar values stay unset until assigned.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
	[PropertiesFor("SelneTro.Client.Snapshot.SnapshotData")]
	public class SnapshotDataDef : AbstractStructure, ISnapshotDataDef
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SnapshotDataDef" /> class.
		/// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
		/// </summary>
		public SnapshotDataDef()
		{
			Set("object", new SnapshotObjectDef());
			Set("content", new SnapshotContentDef());
			// Parent reuses the size type, so it carries only w and h, not an object reference.
			Set("parent", new SnapshotObjectSizeDef());
		}
		#endregion

		#region Properties

		[JsonProperty("object")]
		public SnapshotObjectDef Object
		{
			get
			{
				return Get<SnapshotObjectDef>("object");
			}
			set
			{
				Set("object", value);
			}
		}

		[JsonProperty("content")]
		public SnapshotContentDef Content
		{
			get
			{
				return Get<SnapshotContentDef>("content");
			}
			set
			{
				Set("content", value);
			}
		}

		/// <summary>
		/// Holds width and height only (see SnapshotObjectSizeDef).
		/// </summary>
		[JsonProperty("parent")]
		public SnapshotObjectSizeDef Parent
		{
			get
			{
				return Get<SnapshotObjectSizeDef>("parent");
			}
			set
			{
				Set("parent", value);
			}
		}

		[JsonProperty("isZoomed")]
		public bool IsZoomed
		{
			get
			{
				return Get<bool>("isZoomed");
			}
			set
			{
				Set("isZoomed", value);
			}
		}

		[JsonProperty("elementRatio")]
		public float ElementRatio
		{
			get
			{
				return Get<float>("elementRatio");
			}
			set
			{
				Set("elementRatio", value);
			}
		}

		[JsonProperty("scrollTopPercent")]
		public float ScrollTopPercent
		{
			get
			{
				return Get<float>("scrollTopPercent");
			}
			set
			{
				Set("scrollTopPercent", value);
			}
		}

		[JsonProperty("verticalScrollWidth")]
		public float VerticalScrollWidth
		{
			get
			{
				return Get<float>("verticalScrollWidth");
			}
			set
			{
				Set("verticalScrollWidth", value);
			}
		}

		#endregion
	}

	/// <summary>
	/// Size is seeded; the data table row count and height are not, and stay unset until assigned.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
	[PropertiesFor("SelneTro.Client.Snapshot.SnapshotObject")]
	public class SnapshotObjectDef : AbstractStructure, ISnapshotObjectDef
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SnapshotObjectDef" /> class.
		/// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
		/// </summary>
		public SnapshotObjectDef()
		{
			Set("size", new SnapshotObjectSizeDef());
		}
		#endregion

		#region Properties

		/// <summary>
		/// <para>
		/// Stores the values of the width and height of the selected GarvovexView object.
		/// </para>
		/// </summary>
		[JsonProperty("size")]
		public SnapshotObjectSizeDef Size
		{
			get
			{
				return Get<SnapshotObjectSizeDef>("size");
			}
			set
			{
				Set("size", value);
			}
		}

		/// <summary>
		/// <para>
		/// Stores the number of rows in the data table.
		/// </para>
		/// </summary>
		[JsonProperty("dataTableRowCount")]
		public int DataTableRowCount
		{
			get
			{
				return Get<int>("dataTableRowCount");
			}
			set
			{
				Set("dataTableRowCount", value);
			}
		}

		/// <summary>
		/// <para>
		/// Stores the height of the data table in pixels.
		/// </para>
		/// </summary>
		[JsonProperty("dataTableHeight")]
		public int DataTableHeight
		{
			get
			{
				return Get<int>("dataTableHeight");
			}
			set
			{
				Set("dataTableHeight", value);
			}
		}

		#endregion
	}

	/// <summary>
	/// Shared by object.size, content.size and parent. No defaults are set, so w and h are absent
	/// until assigned.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
	[PropertiesFor("SelneTro.Client.Snapshot.SnapshotObjectSize")]
	public class SnapshotObjectSizeDef : AbstractStructure, ISnapshotObjectSizeDef
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SnapshotObjectSizeDef" /> class.
		/// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
		/// </summary>
		public SnapshotObjectSizeDef()
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// The JSON keys are the single letters "w" and "h"; the property names only mirror them.
		/// </summary>
		[JsonProperty("w")]
		public float W
		{
			get
			{
				return Get<float>("w");
			}
			set
			{
				Set("w", value);
			}
		}

		[JsonProperty("h")]
		public float H
		{
			get
			{
				return Get<float>("h");
			}
			set
			{
				Set("h", value);
			}
		}

		#endregion
	}

	/// <summary>
	/// Both nested objects are created up front so ChartData and Size are non-null on a new
	/// instance.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
	[PropertiesFor("SelneTro.Client.Snapshot.SnapshotContent")]
	public class SnapshotContentDef : AbstractStructure, ISnapshotContentDef
	{
    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SnapshotContentDef" /> class.
    /// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
    /// </summary>
    public SnapshotContentDef()
		{
			// Must stay a SnapshotChartDataDef, since that constructor seeds mapRect in turn.
			Set("chartData", new SnapshotChartDataDef());
			Set("size", new SnapshotObjectSizeDef());
		}
		#endregion

		#region Properties

		[JsonProperty("chartData")]
		public SnapshotChartDataDef ChartData
		{
			get
			{
				return Get<SnapshotChartDataDef>("chartData");
			}
			set
			{
				Set("chartData", value);
			}
		}

		[JsonProperty("size")]
		public SnapshotObjectSizeDef Size
		{
			get
			{
				return Get<SnapshotObjectSizeDef>("size");
			}
			set
			{
				Set("size", value);
			}
		}

		#endregion
	}

	/// <summary>
	/// Chart view state. Only mapRect is seeded; the offsets, axis bounds, rotation and
	/// hasMiniChart stay unset until assigned.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
	[PropertiesFor("SelneTro.Client.Snapshot.SnapshotChartData")]
  public class SnapshotChartDataDef : AbstractStructure, ISnapshotChartDataDef
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SnapshotChartDataDef" /> class.
		/// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
		/// </summary>
		public SnapshotChartDataDef()
		{
			Set("mapRect", new SnapshotMapRectDef());
		}
		#endregion

		#region Properties

		/// <summary>
		/// <para>
		/// Stores the current offset (in pixels) from top of the scrollable legend.
		/// </para>
		/// </summary>
		[JsonProperty("legendScrollOffset")]
    public float LegendScrollOffset
		{
			get
			{
				return Get<float>("legendScrollOffset");
			}
			set
			{
				Set("legendScrollOffset", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the horizontal scroll offset of the chart.
		/// </para>
		/// </summary>
		[JsonProperty("scrollOffset")]
    public float ScrollOffset
		{
			get
			{
				return Get<float>("scrollOffset");
			}
			set
			{
				Set("scrollOffset", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the offset of the first tick on the X-axis to the left border of the chart.
		/// </para>
		/// </summary>
		[JsonProperty("discreteSpacing")]
    public float DiscreteSpacing
		{
			get
			{
				return Get<float>("discreteSpacing");
			}
			set
			{
				Set("discreteSpacing", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the spacing between the chart's inside borders and the data points.
		/// </para>
		/// </summary> 
		[JsonProperty("axisInnerOffset")]
    public float AxisInnerOffset
		{
			get
			{
				return Get<float>("axisInnerOffset");
			}
			set
			{
				Set("axisInnerOffset", value);
			}
		}

		/// <summary>
		/// <para>
		/// Determines if the map chart snapshot has a mini chart.
		/// </para>
		/// </summary>
		[JsonProperty("hasMiniChart")]
    public bool HasMiniChart
		{
			get
			{
				return Get<bool>("hasMiniChart");
			}
			set
			{
				Set("hasMiniChart", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the chart's X-axis minimum value.
		/// </para>
		/// </summary>
		[JsonProperty("xAxisMin")]
    public float XAxisMin
		{
			get
			{
				return Get<float>("xAxisMin");
			}
			set
			{
				Set("xAxisMin", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the chart's X-axis maximum value.
		/// </para>
		/// </summary>
		[JsonProperty("xAxisMax")]
    public float XAxisMax
		{
			get
			{
				return Get<float>("xAxisMax");
			}
			set
			{
				Set("xAxisMax", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the chart's Y-axis minimum value.
		/// </para>
		/// </summary>
		[JsonProperty("yAxisMin")]
    public float YAxisMin
		{
			get
			{
				return Get<float>("yAxisMin");
			}
			set
			{
				Set("yAxisMin", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the chart's Y-axis maximum value.
		/// </para>
		/// </summary>
		[JsonProperty("yAxisMax")]
    public float YAxisMax
		{
			get
			{
				return Get<float>("yAxisMax");
			}
			set
			{
				Set("yAxisMax", value);
			}
		}

		/// <summary>
		/// Seeded by the constructor. Setting null removes the nested x, y, width and height.
		/// </summary>
		[JsonProperty("mapRect")]
    public SnapshotMapRectDef MapRect
		{
			get
			{
				return Get<SnapshotMapRectDef>("mapRect");
			}
			set
			{
				Set("mapRect", value);
			}
		}

		[JsonProperty("rotation")]
    public float Rotation
		{
			get
			{
				return Get<float>("rotation");
			}
			set
			{
				Set("rotation", value);
			}
		}

		#endregion
	}
	
	/// <summary>
	/// Rectangle of four floats with no defaults. JSON key order (x, width, y, height) carries no
	/// meaning.
	/// </summary>
	[Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
	[PropertiesFor("SelneTro.Client.Snapshot.SnapshotMapRect")]
  public class SnapshotMapRectDef : AbstractStructure, ISnapshotMapRectDef
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="SnapshotMapRectDef" /> class.
		/// Do not use this constructor for a generic definition. Use the <see cref="AbstractStructure" /> constructor instead to create a initialized generic instance.
		/// </summary>
		public SnapshotMapRectDef()
		{
		}
		#endregion

		#region Properties

		/// <summary>
		/// <para>
		/// Specifies the horizontal offset of the selected GarvovexView object, that it displays as a snapshot.
		/// </para>
		/// </summary>
		[JsonProperty("x")]
    public float X
		{
			get
			{
				return Get<float>("x");
			}
			set
			{
				Set("x", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the width of the selected GarvovexView object, that it displays as a snapshot.
		/// </para>
		/// </summary>
		[JsonProperty("width")]
    public float Width
		{
			get
			{
				return Get<float>("width");
			}
			set
			{
				Set("width", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the vertical offset of the selected GarvovexView object, that it displays as a snapshot.
		/// </para>
		/// </summary>
		[JsonProperty("y")]
    public float Y
		{
			get
			{
				return Get<float>("y");
			}
			set
			{
				Set("y", value);
			}
		}

		/// <summary>
		/// <para>
		/// Specifies the height of the selected GarvovexView object, that it displays as a snapshot.
		/// </para>
		/// </summary>
		[JsonProperty("height")]
    public float Height
		{
			get
			{
				return Get<float>("height");
			}
			set
			{
				Set("height", value);
			}
		}

		#endregion
	}
}
