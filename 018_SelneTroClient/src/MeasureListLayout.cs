/*
 * Object-list layout whose qMeasureList is a MeasureObjectViewList. The constructor installs a new
 * list, so MeasureList and its empty Items are non-null on a new instance.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.MeasureListProperties")]
    public class MeasureListLayout : GenericObjectListLayout, IMeasureListLayout
    {
        [JsonProperty("qMeasureList")]
        public MeasureObjectViewList MeasureList
        {
            get { return Get<MeasureObjectViewList>("qMeasureList"); }
            set { Set("qMeasureList", value); }
        }

        public MeasureListLayout()
        {
            Set("qMeasureList", new MeasureObjectViewList());
        }
    }
}
