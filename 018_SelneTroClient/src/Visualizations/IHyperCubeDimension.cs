using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// The members of <see cref="HyperCubeDimension"/>.
    /// </summary>
    public interface IHyperCubeDimension : INxDimension
    {
    }
}
