/*
 * Holds a single flag under the key "show" for displaying boxplot outliers, and new instances set
 * it to true.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	/// <inheritdoc cref="IOutliers" />
	public class Outliers : AbstractStructure, IOutliers
	{
		public Outliers()
		{
			Set("show", true);
		}

		/// <inheritdoc cref="IOutliers.Show" />
		[JsonProperty("show")]
		public bool Show { get { return Get<bool>("show"); } set { Set("show", value); } }
	}
}
