/*
 * Describes table totals with a show flag, a TableTotalsPosition value and a label string, each
 * stored under a key equal to its JSON name.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="ITableTotals" />
    public class TableTotals : AbstractStructure, ITableTotals
    {
        public TableTotals()
        {
            Set("show", true);
            Set("position", TableTotalsPosition.NoTotals);
            // Defaults are show set to true, position NoTotals and the label text "Totals"; the
            // three are independent values, so changing one leaves the others as they are.
            Set("label", "Totals");
        }

        /// <inheritdoc cref="ITableTotals.Show" />
        [JsonProperty("show")]
        public bool Show { get { return Get<bool>("show"); } set { Set("show", value); } }

        /// <inheritdoc cref="ITableTotals.Position" />
        [JsonProperty("position")]
        public TableTotalsPosition Position { get { return Get<TableTotalsPosition>("position"); } set { Set("position", value); } }

        /// <inheritdoc cref="ITableTotals.Label" />
        [JsonProperty("label")]
        public string Label { get { return Get<string>("label"); } set { Set("label", value); } }
    }
}
