/*
 * Holds two table text wrapping flags, one for headers and one for cells, under keys that match
 * their JSON names.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="ITableMultiline" />
    public class TableMultiline : AbstractStructure, ITableMultiline
    {
        public TableMultiline()
        {
            // Both flags default to true, so wrapping is on in headers and in cells until a caller
            // sets either one to false.
            Set("wrapTextInHeaders", true);
            Set("wrapTextInCells", true);
        }

        /// <inheritdoc cref="ITableMultiline.WrapTextInHeaders" />
        [JsonProperty("wrapTextInHeaders")]
        public bool WrapTextInHeaders { get { return Get<bool>("wrapTextInHeaders"); } set { Set("wrapTextInHeaders", value); } }

        /// <inheritdoc cref="ITableMultiline.WrapTextInCells" />
        [JsonProperty("wrapTextInCells")]
        public bool WrapTextInCells { get { return Get<bool>("wrapTextInCells"); } set { Set("wrapTextInCells", value); } }
    }
}
