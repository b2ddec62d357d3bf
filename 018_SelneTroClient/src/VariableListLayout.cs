/*
 * Typed layout for a variable list object that exposes the entries held under "qVariableList". The
 * constructor seeds an empty list object, so a new layout already has one.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client
{
    [LayoutFor("SelneTro.Client.VariableListProperties")]
    public class VariableListLayout : GenericObjectListLayout, IVariableListLayout
    {
        [JsonProperty("qVariableList")]
        public VariableObjectViewList VariableList
        {
            get { return Get<VariableObjectViewList>("qVariableList"); }
            set { Set("qVariableList", value); }
        }

        public VariableListLayout()
        {
            Set("qVariableList", new VariableObjectViewList());
        }
    }
}
