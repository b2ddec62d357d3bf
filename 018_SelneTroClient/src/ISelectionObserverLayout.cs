/*
 * The layout read back for a selection observer. It holds the per-field observers under fields and
 * the engine selection object under qSelectionObject, and is paired with
 * SelectionObserverProperties.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.SelectionObserverProperties")]
    public interface ISelectionObserverLayout : IGenericObjectLayout, IAbstractStructure
    {
        [JsonProperty("fields")]
        IEnumerable<FieldSelectionObserver> Fields { get; set; }
        [JsonProperty("qSelectionObject")]
        SelectionObject SelectionObject { get; set; }

    }
}
