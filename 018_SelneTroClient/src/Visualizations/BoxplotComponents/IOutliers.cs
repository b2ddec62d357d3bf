using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="Outliers"/>.
    /// </summary>
    public interface IOutliers : IAbstractStructure
    {
        [JsonProperty("show")]
        bool Show { get; set; }
    }
}
