/*
 * Holds typed properties for a sheet, plus two small structures for its navigation points.
 * SheetProperties stores a meta definition, label and description expressions, cells, rank, grid
 * size, a thumbnail and navPoints. Every getter checks ExtendsId and, when it is not blank,
 * returns the extended object's value; setters always write to this instance. NavigationPoint and
 * NavigationPointInfo are plain AbstractStructure holders with no such fallback. A new
 * NavigationPoint starts with its own NavigationPointInfo whose type is preset.
 */
using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Communication;
using System.Collections.Generic;
using System.Linq;
using SelneTro.Client.Visualizations;

namespace SelneTro.Client
{
	[PropertiesFor("SelneTro.Client.SheetLayout")]
    public class SheetProperties : GenericObjectProperties, ISheetProperties
	{
		/// <summary>
		/// Holds the value for MetaDef
		/// </summary>
        [JsonProperty("qMetaDef")]
        public MetaAttributesDef MetaDef
        {
            // Blank means null, empty or whitespace only, as String.IsNullOrWhiteSpace defines it,
            // so an ExtendsId of " " counts as no extension.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<MetaAttributesDef>("qMetaDef") : ExtendsObject.Properties.As<SheetProperties>().MetaDef; }
            set { Set("qMetaDef", value); }
        }

		/// <summary>
		/// Holds the value for LabelExpression
		/// </summary>
        [JsonProperty("labelExpression")]
        public Garvovex.Engine.StringExpressionContainer LabelExpression
        {
            // Stored as a StringExpressionContainer here, whereas SheetLayout exposes
            // labelExpression as a plain string.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<Garvovex.Engine.StringExpressionContainer>("labelExpression") : ExtendsObject.Properties.As<SheetProperties>().LabelExpression; }
            set { Set("labelExpression", value); }
        }

		/// <summary>
		/// Holds the value for DescriptionExpression
		/// </summary>
        [JsonProperty("descriptionExpression")]
        public Garvovex.Engine.StringExpressionContainer DescriptionExpression
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<Garvovex.Engine.StringExpressionContainer>("descriptionExpression") : ExtendsObject.Properties.As<SheetProperties>().DescriptionExpression; }
            set { Set("descriptionExpression", value); }
        }

		/// <summary>
		/// Holds the value for Cells
		/// </summary>
        [JsonProperty("cells")]
        public IEnumerable<SheetCell> Cells
        {
            // When the sheet is extended, Set still writes locally, but reads keep returning the
            // extended object's cells. Local edits stay hidden until ExtendsId is blank.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<IEnumerable<SheetCell>>("cells") : ExtendsObject.Properties.As<SheetProperties>().Cells; }
            set { Set("cells", value); }
        }

		/// <summary>
		/// Holds the value for Rank
		/// </summary>
        [JsonProperty("rank")]
        public float Rank
        {
            // Rank starts at 1 and is read through the same ExtendsId rule as every other property
            // here.
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<float>("rank") : ExtendsObject.Properties.As<SheetProperties>().Rank; }
            set { Set("rank", value); }
        }

		/// <summary>
		/// Holds the value for Columns
		/// </summary>
        [JsonProperty("columns")]
        public int Columns
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<int>("columns") : ExtendsObject.Properties.As<SheetProperties>().Columns; }
            set { Set("columns", value); }
        }

		/// <summary>
		/// Holds the value for Rows
		/// </summary>
        [JsonProperty("rows")]
        public int Rows
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<int>("rows") : ExtendsObject.Properties.As<SheetProperties>().Rows; }
            set { Set("rows", value); }
        }

		/// <summary>
		/// Holds the value for Thumbnail
		/// </summary>
        [JsonProperty("thumbnail")]
        public StaticContentUrlContainerDef Thumbnail
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<StaticContentUrlContainerDef>("thumbnail") : ExtendsObject.Properties.As<SheetProperties>().Thumbnail; }
            set { Set("thumbnail", value); }
        }

		/// <summary>
		/// Holds the value for NavPoints
		/// </summary>
        [JsonProperty("navPoints")]
        public IEnumerable<NavigationPoint> NavPoints
        {
            get { return String.IsNullOrWhiteSpace(ExtendsId) ? Get<IEnumerable<NavigationPoint>>("navPoints") : ExtendsObject.Properties.As<SheetProperties>().NavPoints; }
            set { Set("navPoints", value); }
        }

		public SheetProperties()
		{
            Set("qMetaDef", new MetaAttributesDef());
            // Both expression containers start with an empty expression string rather than null.
            Set("labelExpression", new Garvovex.Engine.StringExpressionContainer(@""));
            Set("descriptionExpression", new Garvovex.Engine.StringExpressionContainer(@""));
            // The explicit type argument stores the value as IEnumerable<SheetCell>, the same type
            // the Cells getter requests from Get. navPoints below uses the same pattern.
            Set<IEnumerable<SheetCell>>("cells", Enumerable.Empty<SheetCell>());
            Set("rank", 1f);
            Set("columns", 24);
            Set("rows", 12);
            // A new StaticContentUrlContainerDef per instance, so sheets do not share one
            // thumbnail object.
            Set("thumbnail", new StaticContentUrlContainerDef());
            Set<IEnumerable<NavigationPoint>>("navPoints", Enumerable.Empty<NavigationPoint>());		}
    }

    /// <summary>
    /// One navigation point: an info structure, a title and an OdagLinkRefID string. Only info gets
    /// a default.
    /// </summary>
    public class NavigationPoint : AbstractStructure, INavigationPoint
	{
		/// <summary>
		/// Holds the value for Info
		/// </summary>
        [JsonProperty("info")]
        public NavigationPointInfo Info
        {
            get { return Get<NavigationPointInfo>("info"); }
            set { Set("info", value); }
        }

		/// <summary>
		/// Holds the value for Title
		/// </summary>
        [JsonProperty("title")]
        public string Title
        {
            get { return Get<string>("title"); }
            set { Set("title", value); }
        }

		/// <summary>
		/// Holds the value for OdagLinkRefID
		/// </summary>
        [JsonProperty("odagLinkRefID")]
        public string OdagLinkRefID
        {
            get { return Get<string>("odagLinkRefID"); }
            set { Set("odagLinkRefID", value); }
        }

		public NavigationPoint()
		{
            // Each point creates its own info object, so the preset type is present on every newly
            // constructed point.
            Set("info", new NavigationPointInfo());		}
	}

    /// <summary>
    /// Holds an id and a type string for a navigation point, read and written directly.
    /// </summary>
    public class NavigationPointInfo : AbstractStructure, INavigationPointInfo
	{
		/// <summary>
		/// Holds the value for Id
		/// </summary>
        [JsonProperty("id")]
        public string Id
        {
            get { return Get<string>("id"); }
            set { Set("id", value); }
        }

		/// <summary>
		/// Holds the value for Type
		/// </summary>
        [JsonProperty("type")]
        public string Type
        {
            get { return Get<string>("type"); }
            set { Set("type", value); }
        }

		public NavigationPointInfo()
		{
            // type defaults to the literal "odagNavPoint"; id is left unset.
            Set("type", @"odagNavPoint");		}
	}
}
