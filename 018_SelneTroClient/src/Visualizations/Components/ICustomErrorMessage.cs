using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="CustomErrorMessage"/>.
    /// </summary>
    public interface ICustomErrorMessage : IAbstractStructure
    {
        [JsonProperty("calcCond")]
        string CalcCond { get; set; }
    }
}
