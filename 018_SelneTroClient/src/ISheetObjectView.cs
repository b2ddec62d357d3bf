/*
 * The view of one sheet as an item in the sheet list: cells, rank, grid size, title and
 * description.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SheetObjectViewDef")]
    public interface ISheetObjectView : IJsonObject, IAbstractStructure
    {
        [JsonProperty("cells")]
        IEnumerable<SheetCell> Cells { get; set; }
        /// <summary>
        /// Rank is a float and the grid sizes are ints here. The matching SheetObjectViewDef types
        /// these same keys as strings, so values cannot be copied across unchanged.
        /// </summary>
        [JsonProperty("rank")]
        float Rank { get; set; }
        [JsonProperty("columns")]
        int Columns { get; set; }
        [JsonProperty("rows")]
        int Rows { get; set; }
        [JsonProperty("title")]
        string Title { get; set; }
        [JsonProperty("description")]
        string Description { get; set; }

    }
}
