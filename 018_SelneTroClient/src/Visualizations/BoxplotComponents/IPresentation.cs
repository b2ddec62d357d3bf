using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="Presentation"/>.
    /// </summary>
    public interface IPresentation : IAbstractStructure
    {
        [JsonProperty("whiskers")]
        Whiskers Whiskers { get; set; }
    }
}
