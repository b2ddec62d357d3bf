/*
 * The layout fields shared by visualizations: a type name, title texts, display flags and an
 * exclusion structure. Each maps to its JSON key through Get and Set on the GenericObjectLayout
 * store. Derived layouts such as the map layout inherit these keys and their defaults. The base
 * constructor runs before this one.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
	[LayoutFor("SelneTro.Client.Visualizations.VisualizationBaseProperties")]
	public class VisualizationBaseLayout : GenericObjectLayout, IVisualizationBaseLayout, IGenericObjectLayout, IAbstractStructure
	{
		[JsonProperty("visualization")]
		public string Visualization { get => Get<string>("visualization"); set => Set("visualization", value); }

		[JsonProperty("showTitles")]
		public bool ShowTitles { get => Get<bool>("showTitles"); set => Set("showTitles", value); }

		[JsonProperty("title")]
		public string Title { get => Get<string>("title"); set => Set("title", value); }

		[JsonProperty("subtitle")]
		public string Subtitle { get => Get<string>("subtitle"); set => Set("subtitle", value); }

		[JsonProperty("footnote")]
		public string Footnote { get => Get<string>("footnote"); set => Set("footnote", value); }

		[JsonProperty("showDetails")]
		public bool ShowDetails { get => Get<bool>("showDetails"); set => Set("showDetails", value); }

		/// <summary>
		/// Neither this key nor "visualization" gets a default in the constructor, so their values
		/// before any assignment depend on Get.
		/// </summary>
		[JsonProperty("qLayoutExclude")]
		public AbstractStructure LayoutExclude { get => Get<AbstractStructure>("qLayoutExclude"); set => Set("qLayoutExclude", value); }

		/// <summary>
		/// Defaults show the title area and hide details. Title, subtitle and footnote hold empty
		/// strings, as the properties are typed string.
		/// </summary>
		public VisualizationBaseLayout()
		{
			Set("showTitles", true);
			Set("title", "");
			Set("subtitle", "");
			Set("footnote", "");
			Set("showDetails", false);
		}
	}
}
