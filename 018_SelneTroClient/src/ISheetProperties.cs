/*
 * The properties written for a sheet, paired with SheetLayout: the meta definition, label and
 * description expressions, cells, rank, grid size, thumbnail definition and navigation points.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.SheetLayout")]
    public interface ISheetProperties : IGenericObjectProperties, IAbstractStructure
    {
        [JsonProperty("qMetaDef")]
        MetaAttributesDef MetaDef { get; set; }
        /// <summary>
        /// These keys are expression containers here, while SheetLayout reads the same keys back as
        /// plain strings.
        /// </summary>
        [JsonProperty("labelExpression")]
        StringExpressionContainer LabelExpression { get; set; }
        [JsonProperty("descriptionExpression")]
        StringExpressionContainer DescriptionExpression { get; set; }
        [JsonProperty("cells")]
        IEnumerable<SheetCell> Cells { get; set; }
        /// <summary>
        /// These use the same float and int types as SheetLayout, unlike the all-string
        /// SheetObjectViewDef.
        /// </summary>
        [JsonProperty("rank")]
        float Rank { get; set; }
        [JsonProperty("columns")]
        int Columns { get; set; }
        [JsonProperty("rows")]
        int Rows { get; set; }
        [JsonProperty("thumbnail")]
        StaticContentUrlContainerDef Thumbnail { get; set; }
        [JsonProperty("navPoints")]
        IEnumerable<NavigationPoint> NavPoints { get; set; }

    }
}
