/*
 * JSON view of one variable entry that carries only a tags sequence, mapped to the tags key. The
 * constructor seeds it empty, so Tags starts non-null.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.VariableObjectViewDef")]
    public class VariableObjectView : JsonObject, IVariableObjectView
    {
        [JsonProperty("tags")]
        public IEnumerable<string> Tags
        {
            get { return Get<IEnumerable<string>>("tags"); }
            set { Set("tags", value); }
        }
        
        public VariableObjectView()
        {
            Set("tags", Enumerable.Empty<string>());
        }
        
    }
}
