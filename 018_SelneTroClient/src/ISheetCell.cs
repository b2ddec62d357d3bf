/*
 * A sheet cell: its grid position from ISheetCellPosition plus a name string and a type string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface ISheetCell : ISheetCellPosition, IAbstractStructure
    {
        [JsonProperty("name")]
        string Name { get; set; }
        [JsonProperty("type")]
        string Type { get; set; }

    }
}
