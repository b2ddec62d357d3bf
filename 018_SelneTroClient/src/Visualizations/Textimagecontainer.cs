using System.Collections.Generic;
using System.Linq;
using Garvovex.Engine;
using SelneTro.Client;
using SelneTro.Client.Visualizations.Components;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations

{
	using System.Collections.Generic;

	/// <summary>
	/// Used for layout for TextImageProperties
	/// </summary>
	[LayoutFor("SelneTro.Client.Visualizations.TextImageProperties")]
	public class TextImageLayout: VisualizationBaseLayout, ITextImageLayout
	{
		/// <summary>
		/// Gets or sets Markdown
		/// </summary>
		[JsonProperty("markdown")]
		public string Markdown { get { return Get<string> ("markdown"); } set { Set ("markdown", value);} }

		/// <summary>
		/// Gets or sets Background
		/// </summary>
		[JsonProperty("background")]
		public TextImageBackground Background { get { return Get<TextImageBackground> ("background"); } set { Set ("background", value);} }

		/// <summary>
		/// Gets or sets Responsive
		/// </summary>
		[JsonProperty("responsive")]
		public TextImagePropertiesResponsive Responsive { get { return Get<TextImagePropertiesResponsive> ("responsive"); } set { Set ("responsive", value);} }

		/// <summary>
		/// Gets or sets Images
		/// </summary>
		[JsonProperty("images")]
		public IEnumerable<TextImageContent> Images { get { return Get<IEnumerable<TextImageContent>> ("images"); } set { Set ("images", value);} }

		/// <summary>
		/// Gets or sets HyperCube
		/// </summary>
		[JsonProperty("qHyperCube")]
		public VisualizationHyperCube HyperCube { get { return Get<VisualizationHyperCube> ("qHyperCube"); } set { Set ("qHyperCube", value);} }

		/// <summary>
		/// The base constructor runs first, so these defaults overwrite any value it stored under
		/// the same keys.
		/// </summary>
		public TextImageLayout() : base()
		{
			// Each key passed to Set must match the JsonProperty name and the string its getter
			// reads, or the default lands under a key no property sees.
			Set ("markdown", "");
			Set ("background", new TextImageBackground());
			Set ("responsive", TextImagePropertiesResponsive.All);
			// An empty sequence rather than null, so a freshly built layout's Images can be
			// enumerated directly.
			Set ("images", Enumerable.Empty<TextImageContent>());
			Set ("qHyperCube", new VisualizationHyperCube());
		}
	}
}
