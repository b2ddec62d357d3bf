/*
 * JSON view of one dimension entry with title, description, tags and grouping, each mapped through
 * Get and Set to the key of the same name.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.DimensionObjectViewDef")]
    public class DimensionObjectView : JsonObject, IDimensionObjectView
    {
        [JsonProperty("title")]
        public string Title
        {
            get { return Get<string>("title"); }
            set { Set("title", value); }
        }

        [JsonProperty("description")]
        public string Description
        {
            get { return Get<string>("description"); }
            set { Set("description", value); }
        }

        [JsonProperty("tags")]
        public IEnumerable<string> Tags
        {
            get { return Get<IEnumerable<string>>("tags"); }
            set { Set("tags", value); }
        }

        [JsonProperty("grouping")]
        public NxGrpType Grouping
        {
            get { return Get<NxGrpType>("grouping"); }
            set { Set("grouping", value); }
        }

        /// <summary>
        /// Seeds tags with an empty sequence and grouping with default(NxGrpType), so both read
        /// back set values on a new instance. Title and description are not seeded.
        /// </summary>
        public DimensionObjectView()
        {
            Set("tags", Enumerable.Empty<string>());
            Set("grouping", default(NxGrpType));
        }
        
        
    }
}
