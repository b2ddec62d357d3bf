/*
 * The variable view list as returned. It extends the engine's IVariableList, which is fully
 * qualified because this namespace declares its own IVariableList.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.VariableObjectViewListDef")]
    public interface IVariableObjectViewList : Garvovex.Engine.IVariableList, IAbstractStructure
    {
        [JsonProperty("qItems")]
        IEnumerable<VariableObjectViewListContainer> Items { get; set; }

    }
}
