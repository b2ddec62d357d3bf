/*
 * Describes a child list whose qData entry holds a SlideItemObjectViewDef. Data reads and writes
 * that entry through the inherited Get and Set. The constructor seeds the entry with a new
 * definition, so Data is already populated on a fresh instance.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Storytelling
{

  [System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
  [PropertiesFor("SelneTro.Client.Storytelling.SlideChildList")]
  [System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
  public class SlideChildListDef : ChildListDef, ISlideChildListDef
  {
    [JsonProperty("qData")]
    public SlideItemObjectViewDef Data
    {
      get { return Get<SlideItemObjectViewDef>("qData"); }
      set { Set("qData", value); }
    }

    public SlideChildListDef()
    {
      Set<SlideItemObjectViewDef>("qData", new SlideItemObjectViewDef());
    }
  }
}
