/*
 * Groups the boxplot calculation settings: an auto flag, a CalculationModes value and a nested
 * CalculationParameters object, all kept under string keys with defaults set at construction.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	/// <inheritdoc cref="ICalculations" />
	public class Calculations : AbstractStructure, ICalculations
	{
		public Calculations()
		{
			Set("auto", true);
			Set("mode", CalculationModes.Tukey);
			// Defaults are auto on, Tukey mode and a new parameters object whose own constructor
			// supplies its numbers.
			Set("parameters", new CalculationParameters());
		}

		/// <inheritdoc cref="ICalculations.Auto" />
		[JsonProperty("auto")]
		public bool Auto { get { return Get<bool>("auto"); } set { Set("auto", value); } }

		/// <inheritdoc cref="ICalculations.Mode" />
		[JsonProperty("mode")]
		public CalculationModes Mode { get { return Get<CalculationModes>("mode"); } set { Set("mode", value); } }

		/// <inheritdoc cref="ICalculations.Parameters" />
		[JsonProperty("parameters")]
		public CalculationParameters Parameters { get { return Get<CalculationParameters>("parameters"); } set { Set("parameters", value); } }
	}
}
