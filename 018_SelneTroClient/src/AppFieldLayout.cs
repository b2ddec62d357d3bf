/*
 * Layout class that exposes a ListObject under the JSON key qListObject, read and written through
 * the inherited keyed Get and Set.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.AppFieldProperties")]
    public class AppFieldLayout : GenericObjectLayout, IAppFieldLayout
    {
        [JsonProperty("qListObject")]
        public ListObject ListObject
        {
            get { return Get<ListObject>("qListObject"); }
            set { Set("qListObject", value); }
        }

    }
}
