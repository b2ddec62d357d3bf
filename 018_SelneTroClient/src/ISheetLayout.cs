/*
 * The sheet layout as read back: label and description strings, the cell list, rank, grid size,
 * thumbnail, navigation points and meta attributes.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SheetProperties")]
    public interface ISheetLayout : IGenericObjectLayout, IAbstractStructure
    {
        /// <summary>
        /// This key is a plain string here, whereas ISheetProperties declares the same key as a
        /// StringExpressionContainer.
        /// </summary>
        [JsonProperty("labelExpression")]
        string LabelExpression { get; set; }
        [JsonProperty("descriptionExpression")]
        string DescriptionExpression { get; set; }
        [JsonProperty("cells")]
        IEnumerable<SheetCell> Cells { get; set; }
        [JsonProperty("rank")]
        float Rank { get; set; }
        [JsonProperty("columns")]
        int Columns { get; set; }
        [JsonProperty("rows")]
        int Rows { get; set; }
        /// <summary>
        /// The layout uses StaticContentUrlContainer, while the properties side uses
        /// StaticContentUrlContainerDef for the same thumbnail key.
        /// </summary>
        [JsonProperty("thumbnail")]
        StaticContentUrlContainer Thumbnail { get; set; }
        [JsonProperty("navPoints")]
        IEnumerable<NavigationPoint> NavPoints { get; set; }
        [JsonProperty("qMeta")]
        MetaAttributes Meta { get; set; }

    }
}
