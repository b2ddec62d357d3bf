/*
 * Dimension layout that adds a qMeta entry over GenericDimensionLayout. The constructor stores a
 * new MetaAttributes there, so Meta starts non-null.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.DimensionProperties")]
    public class DimensionLayout : GenericDimensionLayout, IDimensionLayout
    {
        [JsonProperty("qMeta")]
        public virtual MetaAttributes Meta
        {
            get { return Get<MetaAttributes>("qMeta"); }
            set { Set("qMeta", value); }
        }

        public DimensionLayout()
        {
            Set("qMeta", new MetaAttributes());
        }

    }
}
