/*
 * Holds the numeric settings for boxplot calculations under the keys "fractiles", "stdDev" and
 * "tukey", with their defaults set in the constructor.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
	/// <inheritdoc cref="ICalculationParameters" />
	public class CalculationParameters : AbstractStructure, ICalculationParameters
	{
		public CalculationParameters()
		{
			// The F suffix makes these defaults float, the type that the Fractiles and Tukey
			// properties read back with Get<float>, while stdDev is stored and read as an int.
			Set("fractiles", 0.01F);
			Set("stdDev", 3);
			Set("tukey", 1.5F);
		}

		/// <inheritdoc cref="ICalculationParameters.Fractiles" />
		[JsonProperty("fractiles")]
		public float Fractiles { get { return Get<float>("fractiles"); } set { Set("fractiles", value); } }

		/// <inheritdoc cref="ICalculationParameters.StdDev" />
		[JsonProperty("stdDev")]
		public int StdDev { get { return Get<int>("stdDev"); } set { Set("stdDev", value); } }

		/// <inheritdoc cref="ICalculationParameters.Tukey" />
		[JsonProperty("tukey")]
		public float Tukey { get { return Get<float>("tukey"); } set { Set("tukey", value); } }
	}
}
