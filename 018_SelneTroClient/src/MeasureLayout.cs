/*
 * Measure layout that adds a qMeta entry over GenericMeasureLayout. The constructor stores a new
 * MetaAttributes there, so Meta starts non-null.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.MeasureProperties")]
    public class MeasureLayout : GenericMeasureLayout, IMeasureLayout
    {
        [JsonProperty("qMeta")]
        public virtual MetaAttributes Meta
        {
            get { return Get<MetaAttributes>("qMeta"); }
            set { Set("qMeta", value); }
        }

        public MeasureLayout()
        {
            Set("qMeta", new MetaAttributes());
        }

    }
}
