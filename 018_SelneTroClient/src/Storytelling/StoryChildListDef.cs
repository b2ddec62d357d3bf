/*
 * Describes a child list whose qData entry holds a SlideObjectViewDef. Data reads and writes that
 * entry through the inherited Get and Set. The constructor seeds it with a new SlideObjectViewDef
 * whose rank entry is /rank.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Storytelling
{

  [System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
  [PropertiesFor("SelneTro.Client.Storytelling.StoryChildList")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
  public class StoryChildListDef : ChildListDef, IStoryChildListDef
  {
    [JsonProperty("qData")]
    public SlideObjectViewDef Data
    {
      get { return Get<SlideObjectViewDef>("qData"); }
      set { Set("qData", value); }
    }

    public StoryChildListDef()
    {
      Set<SlideObjectViewDef>("qData", new SlideObjectViewDef());
    }
  }
}
