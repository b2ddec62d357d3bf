/*
 * The grid placement of a sheet cell, given as an integer column and row plus integer column and
 * row spans.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    public interface ISheetCellPosition : IAbstractStructure
    {
        [JsonProperty("col")]
        int Col { get; set; }
        [JsonProperty("row")]
        int Row { get; set; }
        [JsonProperty("colspan")]
        int Colspan { get; set; }
        [JsonProperty("rowspan")]
        int Rowspan { get; set; }

    }
}
