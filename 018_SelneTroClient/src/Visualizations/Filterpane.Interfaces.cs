/*
 * Models a filter pane whose content is a list of child objects rather than a hypercube.
 * Properties give a child list definition under qChildListDef, whose qData template holds a string
 * info. The layout returns qChildList with qItems, each a container whose qData holds an NxInfo.
 * IFilterpane ties these typed properties and layout to the visualization.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.Client.Visualizations
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    [PropertiesFor("SelneTro.Client.Visualizations.FilterpaneListboxObjectView")]
    public interface IFilterpaneListboxObjectViewDef : IJsonObject
    {
        /// <summary>
        /// On the definition side info is a plain string, while the layout reads the same key as an
        /// NxInfo object, so the two sides hold different types under one key.
        /// </summary>
        [JsonProperty("info")]
        string Info { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.FilterpaneListboxObjectViewDef")]
    public interface IFilterpaneListboxObjectView : IJsonObject
    {
        [JsonProperty("info")]
        NxInfo Info { get; set; }

    }

    [PropertiesFor("SelneTro.Client.Visualizations.FilterpaneListboxObjectViewList")]
    public interface IFilterpaneListboxObjectViewListDef
        : IChildListDef
    {
        [JsonProperty("qData")]
        FilterpaneListboxObjectViewDef Data { get; set; }

    }

    [LayoutFor("SelneTro.Client.Visualizations.FilterpaneListboxObjectViewListDef")]
    public interface IFilterpaneListboxObjectViewList : IChildList
    {
        [JsonProperty("qItems")]
        IEnumerable<FilterpaneListboxObjectViewListContainer> Items { get; set; }
    }

    [PropertiesFor("SelneTro.Client.Visualizations.FilterpaneLayout")]
    public interface IFilterpaneProperties : IVisualizationBaseProperties
    {
        [JsonProperty("qChildListDef")]
        FilterpaneListboxObjectViewListDef ChildListDef { get; set; }
    }

    [LayoutFor("SelneTro.Client.Visualizations.FilterpaneProperties")]
    public interface IFilterpaneLayout : IVisualizationBaseLayout
    {
        [JsonProperty("qChildList")]
        FilterpaneListboxObjectViewList ChildList { get; set; }
    }

    /// <summary>
    /// Each qItems entry of the layout child list is one of these containers, and its qData carries
    /// the info of one child object.
    /// </summary>
    public interface IFilterpaneListboxObjectViewListContainer : INxContainerEntry
    {

        [JsonProperty("qData")]
        FilterpaneListboxObjectView Data { get; set; }

    }

    public interface IFilterpane : IVisualizationBase
    {
        new FilterpaneProperties Properties { get; set; }
        Task<FilterpaneProperties> GetPropertiesAsync();
        Task<FilterpaneLayout> GetLayoutAsync();
        new FilterpaneLayout Layout { get; }
    }
}
