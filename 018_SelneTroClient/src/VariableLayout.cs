/*
 * Variable layout that adds a tags sequence to GenericVariableLayout. The constructor sets it to
 * an empty sequence, so Tags on a new instance enumerates nothing rather than needing a null
 * check.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.VariableProperties")]
    public class VariableLayout : GenericVariableLayout, IVariableLayout
    {
        [JsonProperty("tags")]
        public IEnumerable<string> Tags
        {
            get { return Get<IEnumerable<string>>("tags"); }
            set { Set("tags", value); }
        }

        public VariableLayout()
        {
            Set("tags", Enumerable.Empty<string>());
        }
        
    }
}
