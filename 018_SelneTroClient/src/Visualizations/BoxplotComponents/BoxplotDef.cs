/*
 * Defines the top-level properties of a boxplot: elements, calculations, color, presentation and
 * the hypercube definition, each kept under a string key through the inherited Set and Get. The
 * constructor fills every key with a new default object, so each nested structure starts
 * populated. Callers reach them through the typed properties, whose JSON names match the keys.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	/// <inheritdoc cref="IBoxplotDef" />
	[PropertiesFor("SelneTro.Client.Visualizations.BoxplotComponents.Boxplot")]
	public class BoxplotDef : AbstractStructure, IBoxplotDef
	{
		public BoxplotDef()
		{
			Set("elements", new Elements());
			Set("calculations", new Calculations());
			Set("color", new Color());
			Set("presentation", new Presentation());
			// The key here is "qHyperCubeDef", not the property name; the constructor, getter,
			// setter and JsonProperty all use this same spelling, and a change to one must be made
			// in all of them.
			Set("qHyperCubeDef", new VisualizationHyperCubeDef());
		}

		/// <inheritdoc cref="IBoxplotDef.Elements" />
		[JsonProperty("elements")]
		public Elements Elements { get { return Get<Elements>("elements"); } set { Set("elements", value); } }

		/// <inheritdoc cref="IBoxplotDef.Calculations" />
		[JsonProperty("calculations")]
		public Calculations Calculations { get { return Get<Calculations>("calculations"); } set { Set("calculations", value); } }

		/// <inheritdoc cref="IBoxplotDef.Color" />
		[JsonProperty("color")]
		public Color Color { get { return Get<Color>("color"); } set { Set("color", value); } }

		/// <inheritdoc cref="IBoxplotDef.Presentation" />
		[JsonProperty("presentation")]
		public Presentation Presentation { get { return Get<Presentation>("presentation"); } set { Set("presentation", value); } }

		/// <inheritdoc cref="IBoxplotDef.HyperCubeDef" />
		[JsonProperty("qHyperCubeDef")]
		public VisualizationHyperCubeDef HyperCubeDef { get { return Get<VisualizationHyperCubeDef>("qHyperCubeDef"); } set { Set("qHyperCubeDef", value); } }
	}
}
