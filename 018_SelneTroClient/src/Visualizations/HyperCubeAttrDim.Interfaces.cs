/*
 * Extends attribute dimension and attribute expression definitions and their layout infos with an
 * "id" key of type AttrId. Each definition interface names its layout counterpart in
 * PropertiesFor, and each layout interface names its definition in LayoutFor, so the id appears on
 * both sides.
 */
namespace SelneTro.Client.Visualizations
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    [PropertiesFor("SelneTro.Client.Visualizations.HyperCubeAttrDim")]
    public interface IHyperCubeAttrDimDef : INxAttrDimDef
    {
        [JsonProperty("id")]
        AttrId Id { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.HyperCubeAttrDimDef")]
    public interface IHyperCubeAttrDim : INxAttrDimInfo
    {
        [JsonProperty("id")]
        AttrId Id { get; set; }
    }

    [PropertiesFor("SelneTro.Client.Visualizations.HyperCubeAttrExpr")]
    public interface IHyperCubeAttrExprDef : INxAttrExprDef
    {
        [JsonProperty("id")]
        AttrId Id { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.HyperCubeAttrExprDef")]
    public interface IHyperCubeAttrExpr : INxAttrExprInfo
    {
        [JsonProperty("id")]
        AttrId Id { get; set; }
    }

}
