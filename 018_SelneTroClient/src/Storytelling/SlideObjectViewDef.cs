/*
 * Holds a single string entry, rank, in the JsonObject store, read and written by Rank. The
 * constructor sets it to the path /rank. StoryChildListDef seeds its qData entry with an instance
 * of this class.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Storytelling
{

  [System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
  [PropertiesFor("SelneTro.Client.Storytelling.SlideObjectView")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
  public class SlideObjectViewDef : JsonObject, ISlideObjectViewDef
  {
    [JsonProperty("rank")]
    public string Rank
    {
      get { return Get<string>("rank"); }
      set { Set("rank", value); }
    }
    public SlideObjectViewDef()
    {
      Set<string>("rank", "/rank");
    }
  }
}
