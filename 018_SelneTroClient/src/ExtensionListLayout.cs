namespace SelneTro.Client {
  using System;
  using Garvovex.Engine;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Schema;

  /// <summary>
  /// Layout that defines a ExtensionList.
  /// </summary>
  [Obsolete( "Replaced by SelneTro Repository Service API, Extension: Get schemas")]
  [LayoutFor( "SelneTro.Client.ExtensionListProperties" )]
  public class ExtensionListLayout : GenericObjectListLayout , IExtensionListLayout {

		/// <summary>
    /// The hard coded ExtensionList layout schema.
    /// </summary>
    new const string TheSchemaTxt = "{\"id\":\"SelneTro.Client.ExtensionListLayout\",\"type\":\"object\",\"additionalProperties\":false,\"properties\":{\"qExtensionList\":{\"type\":[\"string\",\"object\"]},\"qInfo\":{\"type\":[\"string\",\"object\"]},\"qMeta\":{\"type\":[\"string\",\"object\"]},\"qExtendsId\":{\"type\":\"string\"},\"qHasSoftPatches\":{\"type\":\"boolean\"},\"qError\":{\"type\":[\"string\",\"object\"]},\"qSelectionInfo\":{\"type\":[\"string\",\"object\"]}}}";

		/// <summary>
    /// The JSON schema object that is used to validate the layout.
    /// </summary>
    static JsonSchema TheSchemaObject;

    /// <summary>
    /// Gets/sets the qExtensionList ExtensionList object.
    /// If set loads element "qExtensionList" with the new value. 
    /// Converts value to type ExtensionList.
    /// </summary>
    [JsonProperty("qExtensionList")]
    public Garvovex.Engine.ExtensionList ExtensionList {
      // The type is fully qualified because, inside SelneTro.Client, ExtensionList names the
      // client class and not the engine data type.
      get { return Get<Garvovex.Engine.ExtensionList>( "qExtensionList" ); }
      set { Set<Garvovex.Engine.ExtensionList>( "qExtensionList", value ); }
    }
    
    /// <summary>
    /// Returns the hard coded ExtensionList layout schema.
    /// </summary> 
    public new static JsonSchema GetSchema()  {
      // The schema is parsed on the first call and then cached in this class's own static field,
      // apart from the properties schema. There is no lock, so concurrent first calls may each
      // parse.
      return 
        TheSchemaObject 
        ?? ( TheSchemaObject = JsonSchema.Parse( ExtensionListLayout.TheSchemaTxt ) );
    }
  }
}
