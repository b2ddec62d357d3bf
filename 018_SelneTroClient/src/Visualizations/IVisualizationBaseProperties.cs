/*
 * Defines the fields shared by visualization properties and layouts. The properties side holds
 * title, subtitle and footnote as StringExpressionContainer values, while the layout side holds
 * them as plain strings, so a field added to one side needs its matching type on the other. The
 * two attributes name each other, pairing the interfaces by full type name.
 */
using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations
{
    /// <summary>
    /// These names are plain strings, so renaming either class does not update them.
    /// </summary>
    [PropertiesFor("SelneTro.Client.Visualizations.VisualizationBaseLayout")]
    public interface IVisualizationBaseProperties : IGenericObjectProperties
    {
        [JsonProperty("visualization")]
        string Visualization { get; set; }
        
        [JsonProperty("showTitles")]
        bool ShowTitles { get; set; }
        
        [JsonProperty("title")]
        StringExpressionContainer Title { get; set; }
        
        [JsonProperty("subtitle")]
        StringExpressionContainer Subtitle { get; set; }
        
        [JsonProperty("footnote")]
        StringExpressionContainer Footnote { get; set; }
        
        [JsonProperty("showDetails")]
        bool ShowDetails { get; set; }
        
        /// <summary>
        /// Uses the same AbstractStructure type and key as the layout side.
        /// </summary>
        [JsonProperty("qLayoutExclude")]
        AbstractStructure LayoutExclude { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.VisualizationBaseProperties")]
    public interface IVisualizationBaseLayout : IGenericObjectLayout
    {
        [JsonProperty("visualization")]
        string Visualization { get; set; }
        
        [JsonProperty("showTitles")]
        bool ShowTitles { get; set; }
        
        [JsonProperty("title")]
        string Title { get; set; }
        
        [JsonProperty("subtitle")]
        string Subtitle { get; set; }
        
        [JsonProperty("footnote")]
        string Footnote { get; set; }
        
        [JsonProperty("showDetails")]
        bool ShowDetails { get; set; }
        
        [JsonProperty("qLayoutExclude")]
        AbstractStructure LayoutExclude { get; set; }

    }

}
