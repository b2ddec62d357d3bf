namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The members of <see cref="ReferenceLinesContainer"/>.
    /// </summary>
    public interface IReferenceLinesContainer : IAbstractStructure
    {
        /// <summary>
        /// The only key; elements are the concrete ReferenceLine class, not IReferenceLine.
        /// </summary>
        [JsonProperty("refLines")]
        IEnumerable<ReferenceLine> RefLines { get; set; }
    }
}
