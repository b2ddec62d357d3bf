/*
 * Holds one flag under the key "show" for whisker display; unlike Outliers, new instances set it
 * to false.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	/// <inheritdoc cref="IWhiskers" />
	public class Whiskers : AbstractStructure, IWhiskers
	{
		public Whiskers()
		{
			Set("show", false);
		}

		/// <inheritdoc cref="IWhiskers.Show" />
		[JsonProperty("show")]
		public bool Show { get { return Get<bool>("show"); } set { Set("show", value); } }
	}
}
