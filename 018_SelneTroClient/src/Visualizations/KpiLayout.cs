/*
 * Layout state of a KPI visualization: title visibility, text alignment, font size, link settings,
 * colors and the KPI hypercube. Each is read and written through the keyed store under its JSON
 * name. The constructor seeds all eight keys. A new KPI shows its measure title, centered at font
 * size M, with linking off, an empty sheet link and URLs set to open in a new tab.
 */
using Newtonsoft.Json;
using SelneTro.Client.Visualizations.Components;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.KpiProperties")]
	public class KpiLayout : VisualizationBaseLayout, IKpiLayout
	{
		/// <summary>
		/// Show measure title
		/// </summary>
		[JsonProperty("showMeasureTitle")]
		public bool ShowMeasureTitle
		{
			get { return Get<bool>("showMeasureTitle"); } 
			set { Set("showMeasureTitle", value); }
		}

		/// <summary>
		/// Text align
		/// </summary>
		[JsonProperty("textAlign")]
		public KpiPropertiesTextAlign TextAlign
		{
			get { return Get<KpiPropertiesTextAlign>("textAlign"); } 
			set { Set("textAlign", value); }
		}

		/// <summary>
		/// Font size
		/// </summary>
		[JsonProperty("fontSize")]
		public KpiPropertiesFontSize FontSize
		{
			get { return Get<KpiPropertiesFontSize>("fontSize"); } 
			set { Set("fontSize", value); }
		}

		/// <summary>
		/// true if useLink set
		/// </summary>
		[JsonProperty("useLink")]
		public bool UseLink
		{
			get { return Get<bool>("useLink"); } 
			set { Set("useLink", value); }
		}

		/// <summary>
		/// A plain string, defaulted to an empty string in the constructor rather than left null.
		/// </summary>
		[JsonProperty("sheetLink")]
		public string SheetLink
		{
			get { return Get<string>("sheetLink"); } 
			set { Set("sheetLink", value); }
		}

		[JsonProperty("openUrlInNewTab")]
		public bool OpenUrlInNewTab
		{
			get { return Get<bool>("openUrlInNewTab"); } 
			set { Set("openUrlInNewTab", value); }
		}

		[JsonProperty("color")]
		public KpiColorSettings Color
		{
			get { return Get<KpiColorSettings>("color"); } 
			set { Set("color", value); }
		}

		/// <summary>
		/// KPI hypercube data
		/// </summary>
		[JsonProperty("qHyperCube")]
		public KpiVisualizationHyperCube HyperCube
		{
			get { return Get<KpiVisualizationHyperCube>("qHyperCube"); } 
			set { Set("qHyperCube", value); }
		}

		/// <summary>
		/// Color and hypercube objects are created per instance, so two KPI layouts never share
		/// them by default.
		/// </summary>
		public KpiLayout()
		{
			Set("showMeasureTitle", true);
			Set("textAlign", KpiPropertiesTextAlign.Center);
			Set("fontSize", KpiPropertiesFontSize.M);
			Set("useLink", false);
			Set("sheetLink", "");
			Set("openUrlInNewTab", true);
			Set("color", new KpiColorSettings());
			Set("qHyperCube", new KpiVisualizationHyperCube());
		}
	}
}
