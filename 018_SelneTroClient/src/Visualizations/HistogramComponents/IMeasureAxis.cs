using Newtonsoft.Json;
using SelneTro.Client.Visualizations.Picasso;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.HistogramComponents
{
    /// <summary>
    /// The members of <see cref="MeasureAxis"/>.
    /// </summary>
    public interface IMeasureAxis : Picasso.IMeasureAxis
    {
        /// <summary>
        /// Extends Picasso.IMeasureAxis with a label; the type is fully qualified from global.
        /// </summary>
        [JsonProperty("label")]
        global::Garvovex.Engine.StringExpressionContainer Label { get; set; }
    }
}
