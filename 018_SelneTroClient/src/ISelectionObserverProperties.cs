/*
 * The properties sent for a selection observer. They mirror the layout with field observer
 * definitions and a qSelectionObjectDef, and the attribute links them to SelectionObserverLayout.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [PropertiesFor("SelneTro.Client.SelectionObserverLayout")]
    public interface ISelectionObserverProperties : IGenericObjectProperties, IAbstractStructure
    {
        [JsonProperty("fields")]
        IEnumerable<FieldSelectionObserverDef> Fields { get; set; }
        [JsonProperty("qSelectionObjectDef")]
        SelectionObjectDef SelectionObjectDef { get; set; }

    }
}
