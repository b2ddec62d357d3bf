using System;
using Newtonsoft.Json;
using Garvovex.Engine;
using System.Collections.Generic;

namespace SelneTro.Client
{
    /// <summary>
    /// An object that contains the extension objects.
    /// </summary>
    public interface IExtensionList : IGenericObjectList, IGenericObject, IPropertyContainer
    {
        /// <summary>
        /// Properties on which an <see cref="IExtensionList"/> Type is based
        /// </summary>
        new ExtensionListProperties Properties { get; set; }

        /// <summary>
        /// Extensions items
        /// </summary>
        IEnumerable<string> Items { get; }
    }


    /// <summary>
    /// Defines a layout for the <see cref="Client.IExtensionList"/>.
    /// </summary>
    [Obsolete("Replaced by SelneTro Repository Service API, Extension: Get schemas")]
    [Garvovex.Engine.LayoutFor("SelneTro.Client.ExtensionListProperties")]
    public interface IExtensionListLayout : IGenericObjectListLayout, Garvovex.Engine.IGenericObjectLayout
    {
        /// <summary>
        /// Contains all data of the extension list object.
        /// </summary>
        [JsonProperty("qExtensionList")]
        Garvovex.Engine.ExtensionList ExtensionList { get; set; }
    }


    /// <summary>
    /// Defines the properties for the <see cref="IExtensionList"/>.
    /// </summary>
    [Obsolete("Replaced by SelneTro Repository Service API, Extension: Get schemas")]
    [Garvovex.Engine.PropertiesFor("SelneTro.Client.ExtensionListLayout")]
    public interface IExtensionListProperties : IGenericObjectListProperties, Garvovex.Engine.IGenericObjectProperties
    {
        /// <summary>
        /// Extension tag list or Extension name list.
        /// </summary>
        [JsonProperty("qExtensionListDef")]
        Garvovex.Engine.ExtensionListDef ExtensionListDef { get; set; }
    }
}
