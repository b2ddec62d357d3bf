using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// Defines a hypercube an dimension component.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.HyperCubeAttrDimDef")]
    public class HyperCubeAttrDim : NxAttrDimInfo, IHyperCubeAttrDim
    {
        /// <summary>
        /// Defines an attribute id.
        /// </summary>
        [JsonProperty("id")]
        public AttrId Id
        {
            // Shares the "id" key with the constructor default.
            get => Get<AttrId>("id");
            set => Set("id", value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="HyperCubeAttrDim"/> class.
        /// </summary>
        public HyperCubeAttrDim()
        {
            // New instances start with the cell background colour id, so an id exists before any
            // caller assigns one.
            Set("id", AttrId.CellBackgroundColor);
        }
    }
}
