/*
 * Holds nine string entries in the JsonObject store, each read and written by a property under the
 * same JSON key. The constructor fills every entry with a path made of a slash plus its own key,
 * for example title becomes /title. A fresh instance therefore maps each field to a path string
 * instead of leaving it unset. SlideChildListDef seeds its qData entry with one of these.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Storytelling
{

  [System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
  [PropertiesFor("SelneTro.Client.Storytelling.SlideItemObjectView")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
  public class SlideItemObjectViewDef : JsonObject, ISlideItemObjectViewDef
  {
    // Title
    [JsonProperty("title")]
    public string Title
    {
      get { return Get<string>("title"); }
      set { Set("title", value); }
    }

    /// <summary>
    /// Ratio is a string here, even though SlideItem.Ratio is a bool, because this entry stores the
    /// path /ratio rather than the value itself.
    /// </summary>
    [JsonProperty("ratio")]
    public string Ratio
    {
      get { return Get<string>("ratio"); }
      set { Set("ratio", value); }
    }

    [JsonProperty("position")]
    public string Position
    {
      get { return Get<string>("position"); }
      set { Set("position", value); }
    }

    [JsonProperty("dataPath")]
    public string DataPath
    {
      get { return Get<string>("dataPath"); }
      set { Set("dataPath", value); }
    }

    [JsonProperty("srcPath")]
    public string SrcPath
    {
      get { return Get<string>("srcPath"); }
      set { Set("srcPath", value); }
    }

    [JsonProperty("visualization")]
    public string Visualization
    {
      get { return Get<string>("visualization"); }
      set { Set("visualization", value); }
    }


    [JsonProperty("visualizationType")]
    public string VisualizationType
    {
      get { return Get<string>("visualizationType"); }
      set { Set("visualizationType", value); }
    }

    [JsonProperty("sheetId")]
    public string SheetId
    {
      get { return Get<string>("sheetId"); }
      set { Set("sheetId", value); }
    }

    [JsonProperty("style")]
    public string Style
    {
      get { return Get<string>("style"); }
      set { Set("style", value); }
    }
    /// <summary>
    /// Each key receives a value of a slash followed by the key name. When adding a field, keep its
    /// JSON key, its property and its path entry in step.
    /// </summary>
    public SlideItemObjectViewDef()
    {
      Set<string>("title", "/title");
      Set<string>("ratio", "/ratio");
      Set<string>("position", "/position");
      Set<string>("dataPath", "/dataPath");
      Set<string>("srcPath", "/srcPath");
      Set<string>("visualization", "/visualization");
      Set<string>("visualizationType", "/visualizationType");
      Set<string>("sheetId", "/sheetId");
      Set<string>("style", "/style");

    }
  }
}
