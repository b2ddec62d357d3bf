/*
 * Collects the parts of a boxplot: five BoxElement entries, for box start, middle and end and the
 * first and last whiskers, plus an Outliers setting. Each is stored under its own key and exposed
 * through a typed property with the same JSON name.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	/// <inheritdoc cref="IElements" />
	public class Elements : AbstractStructure, IElements
	{
		public Elements()
		{
			// Each key gets a separate new BoxElement, so changing the expression of one part
			// leaves the others untouched, and each starts with an empty name.
			Set("boxStart", new BoxElement());
			Set("boxMiddle", new BoxElement());
			Set("boxEnd", new BoxElement());
			Set("firstWhisker", new BoxElement());
			Set("lastWhisker", new BoxElement());
			// Outliers begins with show set to true by its own constructor.
			Set("outliers", new Outliers());
		}

		/// <inheritdoc cref="IElements.BoxStart" />
		[JsonProperty("boxStart")]
		public BoxElement BoxStart { get { return Get<BoxElement>("boxStart"); } set { Set("boxStart", value); } }

		/// <inheritdoc cref="IElements.BoxMiddle" />
		[JsonProperty("boxMiddle")]
		public BoxElement BoxMiddle { get { return Get<BoxElement>("boxMiddle"); } set { Set("boxMiddle", value); } }

		/// <inheritdoc cref="IElements.BoxEnd" />
		[JsonProperty("boxEnd")]
		public BoxElement BoxEnd { get { return Get<BoxElement>("boxEnd"); } set { Set("boxEnd", value); } }

		/// <inheritdoc cref="IElements.FirstWhisker" />
		[JsonProperty("firstWhisker")]
		public BoxElement FirstWhisker { get { return Get<BoxElement>("firstWhisker"); } set { Set("firstWhisker", value); } }

		/// <inheritdoc cref="IElements.LastWhisker" />
		[JsonProperty("lastWhisker")]
		public BoxElement LastWhisker { get { return Get<BoxElement>("lastWhisker"); } set { Set("lastWhisker", value); } }

		/// <inheritdoc cref="IElements.Outliers" />
		[JsonProperty("outliers")]
		public Outliers Outliers { get { return Get<Outliers>("outliers"); } set { Set("outliers", value); } }
	}
}
