/*
 * Wraps an engine generic object of subtype storylist and presents its properties and layout as
 * StoryListProperties and StoryListLayout. The static constructor registers the class for that
 * subtype. The OnGet overrides make the base class parse responses into these types, so the typed
 * Properties, Layout and Get...Async members can cast them. The legacy getters read through
 * Layout, including the AppObjectList items, and throw SuspendedLayoutException while LayoutMode
 * is false. Dispose forwards to the base class at most once.
 */
using System.Collections.Generic;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using Garvovex.Engine.Communication.IO;
using SelneTro.Client.Snapshot;

namespace SelneTro.Client.Storytelling
{
  [System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
  public class StoryList : GenericObject, IStoryList
  {
    #region implementation of IDisposable
    /// <summary>
    /// Guards Dispose so that the base disposal runs only on the first call.
    /// </summary>
    private bool _disposed;
    #endregion

    public StoryList(int handle) : base(handle)
    {
    }

    #region typed properties and layout

    /// <summary>
    /// Casts the base properties and throws InvalidCastException if they are not
    /// StoryListProperties.
    /// </summary>
    public new StoryListProperties Properties
    {
      get { return (StoryListProperties)base.Properties; }
      set { base.Properties = value; }
    }

    public new StoryListLayout Layout
    {
      get { return (StoryListLayout)base.Layout; }
    }
    #endregion

    #region overrides

    /// <summary>
    /// Passing StoryListLayout as the type argument is what lets the casts in Layout and
    /// GetLayoutAsync succeed for fetched layouts.
    /// </summary>
    protected override Garvovex.Engine.GenericObjectLayout OnGetLayoutAsync(Garvovex.Engine.Communication.IO.Response response)
    {
      return base.OnGetLayoutAsync<StoryListLayout>(response);
    }

    /// <summary>
    /// Deserializes the properties response as StoryListProperties, which the Properties and
    /// GetPropertiesAsync casts depend on.
    /// </summary>
    protected override Garvovex.Engine.GenericObjectProperties OnGetPropertiesAsync(Garvovex.Engine.Communication.IO.Response response)
    {
      return base.OnGetPropertiesAsync<StoryListProperties>(response);
    }
    #endregion

    #region new Async methods

    /// <summary>
    /// Retrieves properties for SelneTro.Client.Storytelling.StoryList
    /// Properties are defined in SelneTro.Client.Storytelling.StoryListProperties
    /// </summary>
    /// <returns></returns>
    public new System.Threading.Tasks.Task<StoryListProperties> GetPropertiesAsync()
    {
      // The continuation casts the base result. If the base task faults or is cancelled, reading
      // task.Result throws and the returned task faults as well.
      return base.GetPropertiesAsync().ContinueWith<StoryListProperties>(task => (StoryListProperties)task.Result);
    }

    /// <summary>
    /// Retrieves layout for SelneTro.Client.Storytelling.StoryList
    /// The layout for this object is defined in SelneTro.Client.Storytelling.StoryListLayout
    /// </summary>
    /// <returns></returns>
    public new System.Threading.Tasks.Task<StoryListLayout> GetLayoutAsync()
    {
      // Same continuation pattern as GetPropertiesAsync, but the result is cast to
      // StoryListLayout.
      return base.GetLayoutAsync().ContinueWith<StoryListLayout>(task => (StoryListLayout)task.Result);
    }
    #endregion


    #region Not recommended or deprected members

    /// <summary>
    /// Use: Layout.Info
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.Info")]
    public NxInfo NxInfo
    {
      get
      {
        // As with every getter in this region, the value comes from Layout only while LayoutMode
        // holds.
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
        // Session is taken from the layout viewed as AbstractStructure, so the connection comes
        // from the layout object itself.
        if (LayoutMode)
          return ((AbstractStructure)Layout).Session;
        throw new SuspendedLayoutException();
      }
    }

    /// <summary>
    /// Use: Layout.AppObjectList.Items
    /// </summary>
    [System.Obsolete("Use layout reference: Layout.AppObjectList.Items")]
    public IEnumerable<StoryObjectViewListContainer> Items
    {
      get
      {
        // Returns the Items sequence of the layout's AppObjectList as it is. If AppObjectList is
        // null, this line throws NullReferenceException.
        if (LayoutMode)
          return Layout.AppObjectList.Items;
        throw new SuspendedLayoutException();
      }
    }
    #endregion

    protected override void Dispose(bool disposing)
    {
      if (_disposed)
        return;
      // The flag is set before base.Dispose, so a base disposal that throws is not retried on a
      // later call.
      _disposed = true;
      base.Dispose(disposing);
    }

    #region overrides of GenericObject

    /// <summary>
    /// Parses the qReturn field of the response as a StoryList, so the master object keeps this
    /// class's typed members.
    /// </summary>
    protected override GenericObject OnGetMasterObjectAsync(Response response)
    {
      return response.Result<StoryList>("qReturn");
    }

    /// <summary>
    /// Runs once, before the first use of StoryList, and maps the storylist subtype to this class.
    /// </summary>
    static StoryList()
    {
      RegisterQixSubTypeInternal<StoryList>("storylist");
    }
    #endregion
  }
}
