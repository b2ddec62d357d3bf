using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations
{
	/// <summary>
	/// The structure of <see cref="IVisualizationBaseProperties"/>, read and written by its JSON names.
	/// </summary>
	public class VisualizationBaseProperties : GenericObjectProperties, IVisualizationBaseProperties
	{
		/// <summary>
		/// While ExtendsId holds text, each getter reads the extended object's properties as this
		/// class. That object's getters may redirect again, so reads follow the chain. Setters
		/// write locally only.
		/// </summary>
		[JsonProperty("visualization")]
		public string Visualization
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<string>("visualization") : ExtendsObject.Properties.As<VisualizationBaseProperties>().Visualization; }
			set { Set("visualization", value); }
		}

		[JsonProperty("showTitles")]
		public bool ShowTitles
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<bool>("showTitles") : ExtendsObject.Properties.As<VisualizationBaseProperties>().ShowTitles; }
			set { Set("showTitles", value); }
		}

		[JsonProperty("title")]
		public StringExpressionContainer Title
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<StringExpressionContainer>("title") : ExtendsObject.Properties.As<VisualizationBaseProperties>().Title; }
			set { Set("title", value); }
		}

		[JsonProperty("subtitle")]
		public StringExpressionContainer Subtitle
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<StringExpressionContainer>("subtitle") : ExtendsObject.Properties.As<VisualizationBaseProperties>().Subtitle; }
			set { Set("subtitle", value); }
		}

		[JsonProperty("footnote")]
		public StringExpressionContainer Footnote
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<StringExpressionContainer>("footnote") : ExtendsObject.Properties.As<VisualizationBaseProperties>().Footnote; }
			set { Set("footnote", value); }
		}

		[JsonProperty("showDetails")]
		public bool ShowDetails
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<bool>("showDetails") : ExtendsObject.Properties.As<VisualizationBaseProperties>().ShowDetails; }
			set { Set("showDetails", value); }
		}

		/// <summary>
		/// qLayoutExclude is also declared on VisualizationHyperCubeDef, which reads it without the
		/// redirect.
		/// </summary>
		[JsonProperty("qLayoutExclude")]
		public AbstractStructure LayoutExclude
		{
			get { return string.IsNullOrWhiteSpace(ExtendsId) ? Get<AbstractStructure>("qLayoutExclude") : ExtendsObject.Properties.As<VisualizationBaseProperties>().LayoutExclude; }
			set { Set("qLayoutExclude", value); }
		}
	}
}
