/*
 * Typed layout for a dimension list object that exposes the entries held under the
 * "qDimensionList" key.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.DimensionListProperties")]
    public class DimensionListLayout : GenericObjectListLayout, IDimensionListLayout
    {
        [JsonProperty("qDimensionList")]
        public DimensionObjectViewList DimensionList
        {
            get { return Get<DimensionObjectViewList>("qDimensionList"); }
            set { Set("qDimensionList", value); }
        }

        public DimensionListLayout()
        {
            // A new layout starts with an empty list object already in place.
            Set("qDimensionList", new DimensionObjectViewList());
        }
    }
}
