/*
 * Wraps an engine generic object of subtype slideitem and presents its properties and layout as
 * SlideItemProperties and SlideItemLayout. The static constructor registers the class for that
 * subtype. The OnGet overrides make the base class parse engine responses into these concrete
 * types, which lets the typed Properties, Layout and Get...Async members cast the base results.
 * The legacy getters read single fields from Layout and throw SuspendedLayoutException whenever
 * LayoutMode is false. Dispose forwards to the base class at most once.
 */
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
using SelneTro.Client.Snapshot;

namespace SelneTro.Client.Storytelling
{
  [System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
  public class SlideItem : GenericObject, ISlideItem
  {
    #region implementation of IDisposable
    /// <summary>
    /// Set on the first Dispose call, so later calls return early instead of disposing the base
    /// object again.
    /// </summary>
    private bool _disposed;
    #endregion

    /// <summary>
    /// The handle goes straight to GenericObject, which uses it to identify the engine-side object
    /// this instance stands for.
    /// </summary>
    public SlideItem(int handle) : base(handle)
    {
    }

    #region typed properties and layout

    /// <summary>
    /// Hides the base Properties with a cast. The cast succeeds only when the base holds a
    /// SlideItemProperties, which OnGetPropertiesAsync arranges for fetched properties; otherwise
    /// it throws InvalidCastException.
    /// </summary>
    public new SlideItemProperties Properties
    {
      get { return (SlideItemProperties)base.Properties; }
      set { base.Properties = value; }
    }

    /// <summary>
    /// Read-only typed view of the base layout. It follows the same cast rule as Properties and
    /// relies on OnGetLayoutAsync producing a SlideItemLayout.
    /// </summary>
    public new SlideItemLayout Layout
    {
      get { return (SlideItemLayout)base.Layout; }
    }
    #endregion

    #region overrides

    /// <summary>
    /// Deserializes the layout response as SlideItemLayout rather than the base layout type.
    /// Without this override, the casts in Layout and GetLayoutAsync would fail.
    /// </summary>
    protected override Garvovex.Engine.GenericObjectLayout OnGetLayoutAsync(Garvovex.Engine.Communication.IO.Response response)
    {
      return base.OnGetLayoutAsync<SlideItemLayout>(response);
    }

    /// <summary>
    /// Deserializes the properties response as SlideItemProperties, which is what the casts in
    /// Properties and GetPropertiesAsync depend on.
    /// </summary>
    protected override Garvovex.Engine.GenericObjectProperties OnGetPropertiesAsync(Garvovex.Engine.Communication.IO.Response response)
    {
      return base.OnGetPropertiesAsync<SlideItemProperties>(response);
    }
    #endregion

    #region new Async methods

    /// <summary>
    /// Retrieves properties for SelneTro.Client.Storytelling.SlideItem
    /// Properties are defined in SelneTro.Client.Storytelling.SlideItemProperties
    /// </summary>
    /// <returns></returns>
    public new System.Threading.Tasks.Task<SlideItemProperties> GetPropertiesAsync()
    {
      // ContinueWith runs the cast once the base task completes. If the base task faulted or was
      // cancelled, reading task.Result throws, so the returned task faults in turn.
      return base.GetPropertiesAsync().ContinueWith<SlideItemProperties>(task => (SlideItemProperties)task.Result);
    }

    /// <summary>
    /// Retrieves layout for SelneTro.Client.Storytelling.SlideItem
    /// The layout for this object is defined in SelneTro.Client.Storytelling.SlideItemLayout
    /// </summary>
    /// <returns></returns>
    public new System.Threading.Tasks.Task<SlideItemLayout> GetLayoutAsync()
    {
      // Same continuation pattern as GetPropertiesAsync, but the result is cast to
      // SlideItemLayout.
      return base.GetLayoutAsync().ContinueWith<SlideItemLayout>(task => (SlideItemLayout)task.Result);
    }
    #endregion


    #region Not recommended or deprected members
    /// <summary>
    /// Use: Layout.Title
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Title")]
    public string Title
    {
      // Every getter in this region has this shape: it returns the field from Layout only while
      // LayoutMode is true and otherwise throws SuspendedLayoutException.
      get
      {
        if (LayoutMode)
          return Layout.Title;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.Ratio
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Ratio")]
    public bool Ratio
    {
      get
      {
        if (LayoutMode)
          return Layout.Ratio;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.Position
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Position")]
    public SlidePosition Position
    {
      get
      {
        if (LayoutMode)
          return Layout.Position;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.DataPath
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.DataPath")]
    public string DataPath
    {
      get
      {
        if (LayoutMode)
          return Layout.DataPath;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.SrcPath
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.SrcPath")]
    public StaticContentUrlContainer SrcPath
    {
      get
      {
        if (LayoutMode)
          return Layout.SrcPath;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.Visualization
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Visualization")]
    public string Visualization
    {
      get
      {
        if (LayoutMode)
          return Layout.Visualization;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.VisualizationType
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.VisualizationType")]
    public string VisualizationType
    {
      get
      {
        if (LayoutMode)
          return Layout.VisualizationType;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.Style
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Style")]
    public SlideStyle Style
    {
      get
      {
        if (LayoutMode)
          return Layout.Style;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.SheetId
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.SheetId")]
    public string SheetId
    {
      get
      {
        if (LayoutMode)
          return Layout.SheetId;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.SelectionState
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.SelectionState")]
    public SelectionState SelectionState
    {
      get
      {
        if (LayoutMode)
          return Layout.SelectionState;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.EmbeddedSnapshotDef
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.EmbeddedSnapshotDef")]
    public SnapshotLayout EmbeddedSnapshotDef
    {
      get
      {
        if (LayoutMode)
          return Layout.EmbeddedSnapshotDef;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.Info
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Info")]
    public NxInfo NxInfo
    {
      get
      {
        if (LayoutMode)
          return Layout.Info;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.Meta
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Meta")]
    public NxMeta NxMeta
    {
      get
      {
        if (LayoutMode)
          return Layout.Meta;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.Error
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Error")]
    public NxLayoutErrors NxLayoutErrors
    {
      get
      {
        if (LayoutMode)
          return Layout.Error;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.SelectionInfo
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.SelectionInfo")]
    public NxSelectionInfo NxSelectionInfo
    {
      get
      {
        if (LayoutMode)
          return Layout.SelectionInfo;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.Session
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Session")]
    public GarvovexConnection GarvovexConnection
    {
      get
      {
        // Session is read from the layout object viewed as AbstractStructure, so the connection
        // returned is the one the layout carries.
        if (LayoutMode)
          return ((AbstractStructure)Layout).Session;
        throw new SuspendedLayoutException();
      }
    }
    #endregion
    protected override void Dispose(bool disposing)
    {
      // Repeated calls stop here, so base.Dispose runs at most once per instance.
      if (_disposed)
        return;
      // The flag is set before calling the base, so a base disposal that throws is still treated
      // as done and is not retried.
      _disposed = true;
      base.Dispose(disposing);
    }

    #region overrides of GenericObject

    /// <summary>
    /// Reads the qReturn field of the response as a SlideItem, so a master object fetched from a
    /// slide item comes back with this class's typed members.
    /// </summary>
    protected override GenericObject OnGetMasterObjectAsync(Response response)
    {
      return response.Result<SlideItem>("qReturn");
    }

    /// <summary>
    /// Runs once, before the first use of SlideItem, and maps the slideitem subtype to this class.
    /// The mapping exists only after the type has been touched.
    /// </summary>
    static SlideItem()
    {
      RegisterQixSubTypeInternal<SlideItem>("slideitem");
    }
    #endregion
  }
}
