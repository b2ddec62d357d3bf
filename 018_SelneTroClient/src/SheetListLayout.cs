/*
 * Object-list layout whose qAppObjectList is a SheetObjectViewList. The constructor installs a new
 * list, so AppObjectList and its empty Items are non-null on a new instance.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SheetListProperties")]
    public class SheetListLayout : GenericObjectListLayout, ISheetListLayout
    {
        [JsonProperty("qAppObjectList")]
        public SheetObjectViewList AppObjectList
        {
            get { return Get<SheetObjectViewList>("qAppObjectList"); }
            set { Set("qAppObjectList", value); }
        }

        public SheetListLayout()
        {
            Set("qAppObjectList", new SheetObjectViewList());
        }
    }
}
