/*
 * Holds a single table scrolling setting, the keepFirstColumnInView flag, stored under the key of
 * the same name and read back through the typed property; new instances set it to false.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="ITableScrolling" />
    public class TableScrolling : AbstractStructure, ITableScrolling
    {
        public TableScrolling()
        {
            Set("keepFirstColumnInView", false);
        }

        /// <inheritdoc cref="ITableScrolling.KeepFirstColumnInView" />
        [JsonProperty("keepFirstColumnInView")]
        public bool KeepFirstColumnInView { get { return Get<bool>("keepFirstColumnInView"); } set { Set("keepFirstColumnInView", value); } }
    }
}
