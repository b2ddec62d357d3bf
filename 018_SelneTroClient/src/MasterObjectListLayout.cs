/*
 * Object-list layout whose qAppObjectList is a MasterObjectObjectViewList. The constructor
 * installs a new list, so AppObjectList and its empty Items are non-null on a new instance.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.MasterObjectListProperties")]
    public class MasterObjectListLayout : GenericObjectListLayout, IMasterObjectListLayout
    {
        [JsonProperty("qAppObjectList")]
        public MasterObjectObjectViewList AppObjectList
        {
            get { return Get<MasterObjectObjectViewList>("qAppObjectList"); }
            set { Set("qAppObjectList", value); }
        }

        public MasterObjectListLayout()
        {
            Set("qAppObjectList", new MasterObjectObjectViewList());
        }
    }
}
