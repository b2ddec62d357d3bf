namespace SelneTro.Client {
  using System;
  using Garvovex.Engine;
  using Newtonsoft.Json;
  using Newtonsoft.Json.Schema;

  /// <summary>
  /// Properties that define an ExtensionList.
  /// </summary>
  [Obsolete( "Replaced by SelneTro Repository Service API, Extension: Get schemas")]  
  [PropertiesFor("SelneTro.Client.ExtensionListLayout")]
  public class ExtensionListProperties : GenericObjectListProperties , IExtensionListProperties {
    
		/// <summary>
    /// The hard coded ExtensionList properties schema.
    /// </summary>
    new const string TheSchemaTxt = "{\"id\":\"SelneTro.Client.ExtensionListProperties\",\"type\":\"object\",\"additionalProperties\":false,\"properties\":{\"qExtensionListDef\":{\"type\":[\"string\",\"object\"]},\"qInfo\":{\"type\":[\"string\",\"object\"]},\"qExtendsId\":{\"type\":\"string\"},\"qMetaDef\":{\"type\":[\"string\",\"object\"]}}}";

		/// <summary>
    /// The JSON schema object that is used to validate the properties.
    /// </summary>
    static JsonSchema TheSchemaObject;

    /// <summary>
    /// Gets/sets the qExtensionListDef ExtensionListDef object.
    /// If set loads element "qExtensionListDef" with the new value. 
    /// Converts value to type ExtensionListDef.
    /// </summary>
    [JsonProperty("qExtensionListDef")]
    public ExtensionListDef ExtensionListDef {
      get { 
        // When ExtendsId is set, the value comes from the extended object and the local
        // "qExtensionListDef" is ignored. The setter always writes locally, so a value that was
        // set is not read back while ExtendsId is set.
        return string.IsNullOrWhiteSpace( ExtendsId ) 
          ? Get<ExtensionListDef>( "qExtensionListDef" ) 
          : ExtendsObject.Properties.As<ExtensionListProperties>().ExtensionListDef;
      }
      set { Set<ExtensionListDef>( "qExtensionListDef", value ); }
    }
    
    /// <summary>
    /// Returns the hard coded ExtensionList properties schema.
    /// </summary> 
    public new static JsonSchema GetSchema()  {
      // The schema is parsed on the first call and then cached. There is no lock, so concurrent
      // first calls may each parse, and the last assignment wins. The schema accepts only
      // qExtensionListDef, qInfo, qExtendsId and qMetaDef.
      return 
        TheSchemaObject 
        ?? ( TheSchemaObject = JsonSchema.Parse( ExtensionListProperties.TheSchemaTxt ) );
    }

  }
}
