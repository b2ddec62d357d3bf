/*
 * The definition for sheet view list entries. It uses the same six JSON keys as SheetObjectView,
 * but every member is typed as a string, including cells, rank, columns and rows. Changing a key
 * here without changing it in SheetObjectView leaves the two out of step.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.SheetObjectView")]
    public interface ISheetObjectViewDef : IJsonObject, IAbstractStructure
    {
        [JsonProperty("cells")]
        string Cells { get; set; }
        [JsonProperty("rank")]
        string Rank { get; set; }
        [JsonProperty("columns")]
        string Columns { get; set; }
        [JsonProperty("rows")]
        string Rows { get; set; }
        [JsonProperty("title")]
        string Title { get; set; }
        [JsonProperty("description")]
        string Description { get; set; }

    }
}
