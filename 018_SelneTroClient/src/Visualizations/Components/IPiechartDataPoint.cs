namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="PiechartDataPoint"/>.
    /// </summary>
    public interface IPiechartDataPoint : IAbstractStructure
    {
        [JsonProperty("auto")]
        bool Auto { get; set; }

        /// <summary>
        /// PiechartDataPointLabelMode names only Share, written to the JSON as "share".
        /// </summary>
        [JsonProperty("labelMode")]
        PiechartDataPointLabelMode LabelMode { get; set; }
    }
}
