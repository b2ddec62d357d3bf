/*
 * Wraps the whiskers presentation setting under the key "whiskers", starting from a new Whiskers
 * object whose show flag defaults to false.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	/// <inheritdoc cref="IPresentation" />
	public class Presentation : AbstractStructure, IPresentation
	{
		public Presentation()
		{
			Set("whiskers", new Whiskers());
		}

		/// <inheritdoc cref="IPresentation.Whiskers" />
		[JsonProperty("whiskers")]
		public Whiskers Whiskers { get { return Get<Whiskers>("whiskers"); } set { Set("whiskers", value); } }
	}
}
