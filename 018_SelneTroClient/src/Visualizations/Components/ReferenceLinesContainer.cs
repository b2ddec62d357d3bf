namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// A class representing a reference lines container.
    /// </summary>
    public class ReferenceLinesContainer : AbstractStructure, IReferenceLinesContainer
    {
        /// <summary>
        /// Gets or sets the <see cref="ReferenceLine"/>.
        /// </summary>
        [JsonProperty("refLines")]
        public IEnumerable<ReferenceLine> RefLines
        {
            // IEnumerable has no Add, so lines are added by assigning a whole new sequence through
            // the setter.
            get { return Get<IEnumerable<ReferenceLine>>("refLines"); }
            set { Set("refLines", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ReferenceLinesContainer"/> class.
        /// </summary>
        public ReferenceLinesContainer()
        {
            // Starts with no lines, as an empty sequence rather than null.
            Set("refLines", Enumerable.Empty<ReferenceLine>());
        }
    }
}
