namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// The members of <see cref="ReferenceLine"/>.
    /// </summary>
    public interface IReferenceLine : IAbstractStructure
    {
        [JsonProperty("show")]
        bool Show { get; set; }

        [JsonProperty("label")]
        string Label { get; set; }

        /// <summary>
        /// Color here is an int, while PaletteColor below holds a PaletteObject with its own index
        /// and string color.
        /// </summary>
        [JsonProperty("color")]
        int Color { get; set; }

        [JsonProperty("paletteColor")]
        PaletteObject PaletteColor { get; set; }

        [JsonProperty("refLineExpr")]
        ReferenceLineExpression RefLineExpr { get; set; }
    }
}
