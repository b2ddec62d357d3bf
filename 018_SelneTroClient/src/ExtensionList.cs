namespace SelneTro.Client {
  using System;
  using System.Collections.Generic;
  using Garvovex.Engine;
  using Garvovex.Engine.Communication.IO;
  using Newtonsoft.Json;

  /// <summary>
  /// Provides metadata about installed extensions.
  /// </summary>
  [Obsolete( "Replaced by SelneTro Repository Service API, Extension: Get schemas")]  
  public class ExtensionList : GenericObjectList, IExtensionList {
    
    /// <summary>
    /// Set on the first Dispose call so later calls return early and the base dispose runs only
    /// once.
    /// </summary>
    bool _disposed;

    /// <summary>
    /// Registers the type name to use when getting a server side session object instance.
    /// </summary>
    static ExtensionList() {
      // Runs once, before the first use of this type, so that session objects of type
      // "extensionlist" are created as this class.
      QixClassBase.RegisterQixSubType<ExtensionList>(
        "extensionlist"
      );
    }


    /// <summary>
    /// The class constructor.
    /// </summary>    
    /// <param name="handle"></param>
    public ExtensionList(int handle) : base( handle ) {}
    
    /// <summary>
    /// Get and Set the ExtensionList properties of the Extension list.
    /// Relates to a server side GenericObject. 
    /// Returns <see cref="ExtensionListProperties"/>
    /// </summary>    
    public new ExtensionListProperties Properties {      
      // The cast throws if the base object holds some other properties type. OnGetPropertiesAsync
      // always builds ExtensionListProperties.
      get { return (ExtensionListProperties) base.Properties; }
      set { base.Properties = value; }
    }

    /// <summary>
    /// Get the ExtensionList layout of the the Extension list. Relates to a server side GenericObject.
    /// Returns: <see cref="ExtensionListLayout"/>
    /// </summary>    
    protected new ExtensionListLayout Layout {
      get { return (ExtensionListLayout)base.Layout; }
    }

    /// <summary>
    /// Returns a read-only list of all extensions installed in a site accessible by the session.
    /// This property is read-only. 
    /// Service Returns the type specified, ignores return data if type not supported: string[] 
    /// JSON response example returned: "qItems": ["MyExtension1","MyExtension2", "MyExtension3"]
    /// </summary>
    public IEnumerable<String> Items {
      get {
        // Items can only be read while LayoutMode is on. Otherwise SuspendedLayoutException is
        // thrown.
        if(LayoutMode) {
          return Layout.ExtensionList.Items;
        }
        throw new SuspendedLayoutException();        
      }
    }
        
    /// <summary>
    /// As a response returns the ExtensionList layout [qLayout] of the Extension list. 
    /// Returns the a ExtensionListLayout object. 
    /// Verifies the layout against the hard coded ExtensionList schema.
    /// Method specific for ExtensionList object.
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    protected override GenericObjectLayout OnGetLayoutAsync(Response response) {
      // The reply is checked against the layout schema before it is turned into an
      // ExtensionListLayout. The schema allows only the listed keys.
      SchemaValidation.ValidateResponse( ExtensionListLayout.GetSchema(), response, "qLayout" );
      return base.OnGetLayoutAsync<ExtensionListLayout>( response );
    }

    /// <summary>
    /// As a response returns the ExtensionList properties [qProp] of the Extension list. 
    /// Returns the a ExtensionListProperties object.
    /// Verifies the properties against the hard coded ExtensionList schema.
    /// Method specific for ExtensionList.
    /// </summary>
    /// <param name="response"></param>
    /// <returns></returns>
    protected override GenericObjectProperties OnGetPropertiesAsync(Response response) {
      SchemaValidation.ValidateResponse( ExtensionListProperties.GetSchema(), response, "qProp" );
      return base.OnGetPropertiesAsync<ExtensionListProperties>( response );
    }

    /// <summary>
    /// Disposes an ExtensionList.
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose( bool disposing ) {
      if( _disposed ) {
        return;
      }

      // The flag is set before the base call, so a Dispose call made again during base.Dispose
      // returns at once.
      _disposed = true;

      base.Dispose( disposing );
    }

    /// <summary>
    /// Retrieves the master object as an ExtensionList from the provided response.
    /// Used internal by library and not intended for use elsewhere.
    /// </summary> 
    protected override GenericObject OnGetMasterObjectAsync(Response response) {
      // The master object is read from "qReturn" as this client type, not as a plain
      // GenericObject.
      return response.Result<ExtensionList>( "qReturn" );
    }
  }
}
