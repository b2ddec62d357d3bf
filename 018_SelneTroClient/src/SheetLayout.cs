/*
 * Typed layout for a sheet, the layout that SheetProperties names in its attribute. Its label and
 * description expressions are plain strings, whereas SheetProperties stores
 * StringExpressionContainer values. Getters read only this object and never consult an extended
 * one. The constructor seeds every key, using the same grid and rank defaults as SheetProperties.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SheetProperties")]
    public class SheetLayout : GenericObjectLayout , ISheetLayout
    {
        [JsonProperty("labelExpression")]
        public string LabelExpression
        {
            get { return Get<string>("labelExpression"); }
            set { Set("labelExpression", value); }
        }

        [JsonProperty("descriptionExpression")]
        public string DescriptionExpression
        {
            get { return Get<string>("descriptionExpression"); }
            set { Set("descriptionExpression", value); }
        }

        [JsonProperty("cells")]
        public IEnumerable<SheetCell> Cells
        {
            // The default is an empty sequence, not null, so callers can enumerate it on a new
            // layout.
            get { return Get<IEnumerable<SheetCell>>("cells"); }
            set { Set("cells", value); }
        }

        [JsonProperty("rank")]
        public float Rank
        {
            get { return Get<float>("rank"); }
            set { Set("rank", value); }
        }

        [JsonProperty("columns")]
        public int Columns
        {
            get { return Get<int>("columns"); }
            set { Set("columns", value); }
        }

        [JsonProperty("rows")]
        public int Rows
        {
            get { return Get<int>("rows"); }
            set { Set("rows", value); }
        }

        [JsonProperty("thumbnail")]
        public StaticContentUrlContainer Thumbnail
        {
            get { return Get<StaticContentUrlContainer>("thumbnail"); }
            set { Set("thumbnail", value); }
        }

        [JsonProperty("navPoints")]
        public IEnumerable<NavigationPoint> NavPoints
        {
            get { return Get<IEnumerable<NavigationPoint>>("navPoints"); }
            set { Set("navPoints", value); }
        }

        /// <summary>
        /// Meta is virtual, so a derived layout can override it; the other properties here are not.
        /// </summary>
        [JsonProperty("qMeta")]
        public virtual MetaAttributes Meta
        {
            get { return Get<MetaAttributes>("qMeta"); }
            set { Set("qMeta", value); }
        }

        public SheetLayout()
        {
            // Both expression fields start as empty strings rather than null.
            Set("labelExpression", "");
            Set("descriptionExpression", "");
            // Enumerable.Empty gives an immutable empty sequence, so sharing it between layouts is
            // harmless.
            Set("cells", Enumerable.Empty<SheetCell>());
            Set("rank", 1.0f);
            // 24 columns by 12 rows, with rank 1, matching the defaults in SheetProperties.
            Set("columns", 24);
            Set("rows", 12);
            Set("thumbnail", new StaticContentUrlContainer());
            Set("navPoints", Enumerable.Empty<NavigationPoint>());
            Set("qMeta", new MetaAttributes());
        }
    }
}
