/*
 * Wraps a bookmark handle as a snapshot and narrows the inherited properties and layout to
 * SnapshotProperties and SnapshotLayout. The static constructor registers the type under
 * "snapshot". The two protected overrides make the base parse engine responses into those types,
 * which is what the public casts rely on. The shortcut getters read only the cached Layout: they
 * return its value while LayoutMode is true and throw SuspendedLayoutException otherwise.
 */
using System;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client.Snapshot
{
  [Obsolete("Snapshot related classes will be removed from this SDK in future releases. Use GenericBookmark and AbstractStructure to interact with this client functionality.")]
  public class Snapshot : GenericBookmark, ISnapshot
  {
    #region Constructors

    /// <summary>
    /// A static constructor runs once, before the first instance is built or a static member is
    /// used. So the "snapshot" mapping is in place as soon as the class is touched, and is never
    /// registered if the class is never touched.
    /// </summary>
    static Snapshot()
    {
      QixClassBase.RegisterQixSubTypeInternal<Snapshot>("snapshot");
    }

    public Snapshot(int handle)
      : base(handle)
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Hidden with new, so this typed view is seen only through a Snapshot-typed reference. The
    /// cast throws InvalidCastException if the stored properties are of another type, and the
    /// setter passes the value to the base unchanged.
    /// </summary>
    public new SnapshotProperties Properties
    {
      get { return (SnapshotProperties)base.Properties; }
      set { base.Properties = value; }
    }

    public new SnapshotLayout Layout
    {
      get { return (SnapshotLayout)base.Layout; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// ContinueWith runs even when the base task faults or is cancelled. Reading task.Result then
    /// throws, so the returned task faults with an AggregateException instead of carrying the base
    /// status through.
    /// </summary>
    public new Task<SnapshotProperties> GetPropertiesAsync()
    {
      return base.GetPropertiesAsync().ContinueWith(task => (SnapshotProperties)task.Result);
    }

    public new Task<SnapshotLayout> GetLayoutAsync()
    {
      return base.GetLayoutAsync().ContinueWith(task => (SnapshotLayout)task.Result);
    }

    #endregion

    #region Obsolete properties

    /// <summary>
    /// Each shortcut below follows this pattern and makes no engine call; it only reads the already
    /// held Layout.
    /// </summary>
    [Obsolete("Use layout reference: Layout.Title")]
    public string Title
    {
      get
      {
        if (LayoutMode)
          return Layout.Title;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.SheetId")]
    public string SheetId
    {
      get
      {
        if (LayoutMode)
          return Layout.SheetId;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.SnapshotData")]
    public SnapshotData SnapshotData
    {
      get
      {
        if (LayoutMode)
          return Layout.SnapshotData;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.VisualizationType")]
    public string VisualizationType
    {
      get
      {
        if (LayoutMode)
          return Layout.VisualizationType;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.Timestamp")]
    public float Timestamp
    {
      get
      {
        if (LayoutMode)
          return Layout.Timestamp;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.SourceObjectId")]
    public string SourceObjectId
    {
      get
      {
        if (LayoutMode)
          return Layout.SourceObjectId;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.IsClone")]
    public bool IsClone
    {
      get
      {
        if (LayoutMode)
          return Layout.IsClone;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.Meta")]
    public MetaAttributes MetaAttributes
    {
      get
      {
        if (LayoutMode)
          return Layout.Meta;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.Info")]
    public NxInfo NxInfo
    {
      get
      {
        if (LayoutMode)
          return Layout.Info;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.Bookmark")]
    public NxBookmark NxBookmark
    {
      get
      {
        if (LayoutMode)
          return Layout.Bookmark;
        throw new SuspendedLayoutException();
      }
    }

    [Obsolete("Use layout reference: Layout.Session")]
    public GarvovexConnection GarvovexConnection
    {
      get
      {
        // Session is reached by casting the layout to AbstractStructure, not through a
        // SnapshotLayout member.
        if (LayoutMode)
          return ((AbstractStructure)Layout).Session;
        throw new SuspendedLayoutException();
      }
    }

    #endregion

    #region Protected virtual functions

    /// <summary>
    /// The base layout fetch calls this to parse a response. Asking for SnapshotLayout here is what
    /// keeps the casts in Layout and GetLayoutAsync from failing.
    /// </summary>
    protected override GenericBookmarkLayout OnGetLayoutAsync(Garvovex.Engine.Communication.IO.Response response)
    {
      return OnGetLayoutAsync<SnapshotLayout>(response);
    }

    protected override GenericBookmarkProperties OnGetPropertiesAsync(Garvovex.Engine.Communication.IO.Response response)
    {
      return OnGetPropertiesAsync<SnapshotProperties>(response);
    }

    private bool _disposed;

    protected override void Dispose(bool disposing)
    {
      // The flag is set before the base call, so later calls return at once and base.Dispose runs
      // at most once per instance, even if it throws.
      if (_disposed)
        return;

      _disposed = true;

      base.Dispose(disposing);
    }

    #endregion
  }
}
