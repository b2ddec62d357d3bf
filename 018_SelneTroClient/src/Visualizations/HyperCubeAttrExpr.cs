using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// Defines a hypercube an expression component.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.HyperCubeAttrExprDef")]
    public class HyperCubeAttrExpr : NxAttrExprInfo, IHyperCubeAttrExpr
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
        /// Initializes a new instance of the <see cref="HyperCubeAttrExpr"/> class.
        /// </summary>
        public HyperCubeAttrExpr()
        {
            // Defaults to the cell background colour id, so an expression carries an id even when
            // none is assigned.
            Set("id", AttrId.CellBackgroundColor);
        }
    }
}
