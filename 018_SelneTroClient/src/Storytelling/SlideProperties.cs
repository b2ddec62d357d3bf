/*
 * Slide properties that carry a child-list definition and a float rank. The constructor seeds
 * qChildListDef with a new SlideChildListDef and sets rank to 0.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Storytelling
{

  [System.Obsolete("Storytelling related classes will be removed from this SDK in future releases. Use GenericObject and AbstractStructure to interact with this client functionality.")]
  [PropertiesFor("SelneTro.Client.Storytelling.SlideLayout")]
  public class SlideProperties : GenericObjectProperties, ISlideProperties
  {
    [JsonProperty("qChildListDef")]
    public SlideChildListDef ChildListDef
    {
      // When ExtendsId is non-blank, the getters read from the extended object's properties while
      // the setters still write to the local store. A value set here is therefore not seen by get
      // until ExtendsId is blank.
      get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<SlideChildListDef>("qChildListDef") : ExtendsObject.Properties.As<SlideProperties>().ChildListDef; }
      set { Set("qChildListDef", value); }
    }

    [JsonProperty("rank")]
    public float Rank
    {
      get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<float>("rank") : ExtendsObject.Properties.As<SlideProperties>().Rank; }
      set { Set("rank", value); }
    }
    public SlideProperties()
    {
      Set<SlideChildListDef>("qChildListDef", new SlideChildListDef());
      Set<float>("rank", 0);
    }
  }
}
