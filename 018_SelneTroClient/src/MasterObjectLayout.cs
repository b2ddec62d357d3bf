/*
 * Master object layout on top of VisualizationBaseLayout that adds a float masterVersion entry and
 * a qMeta entry.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.MasterObjectProperties")]
    public class MasterObjectLayout : VisualizationBaseLayout , IMasterObjectLayout
    {
        [JsonProperty("masterVersion")]
        public float MasterVersion
        {
            get { return Get<float>("masterVersion"); }
            set { Set("masterVersion", value); }
        }

        [JsonProperty("qMeta")]
        public virtual MetaAttributes Meta
        {
            get { return Get<MetaAttributes>("qMeta"); }
            set { Set("qMeta", value); }
        }

        /// <summary>
        /// New layouts start with masterVersion 0.95 and an empty MetaAttributes. The f suffix
        /// makes the literal a float, matching the property's type.
        /// </summary>
        public MasterObjectLayout()
        {
            Set("masterVersion", 0.95f);
            Set("qMeta", new MetaAttributes());
        }

    }
}
