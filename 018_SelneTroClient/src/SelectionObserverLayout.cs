/*
 * A selection-observer layout that keeps its "fields" and "qSelectionObject" values in the base
 * class's keyed store, read and written through Get and Set.
 */
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

using Garvovex.Engine;

namespace SelneTro.Client
{
    [Garvovex.Engine.LayoutFor(typeof(SelectionObserverProperties))]
    public class SelectionObserverLayout : GenericObjectLayout, ISelectionObserverLayout
    {
        [JsonProperty("fields")]
        public IEnumerable<FieldSelectionObserver> Fields
        {
            get => Get<IEnumerable<FieldSelectionObserver>>("fields");
            set => Set("fields", value);
        }

        [JsonProperty("qSelectionObject")]
        public SelectionObject SelectionObject
        {
            get => Get<SelectionObject>("qSelectionObject");
            set => Set("qSelectionObject", value);
        }

        public SelectionObserverLayout()
        {
            // Seeding "fields" with an empty sequence means a fresh layout returns an empty Fields
            // until the value is set.
            Set("fields", Enumerable.Empty<FieldSelectionObserver>());
        }
    }
}
