/*
 * Stores one calcCond string in the base structure's keyed store, starting empty and serialized
 * under the same key.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    public class CustomErrorMessage : AbstractStructure, ICustomErrorMessage
    {
        public CustomErrorMessage(){Set<string>("calcCond", "");}

        [JsonProperty("calcCond")]
        public string  CalcCond{ get {return Get<string>("calcCond");} set { Set<string>("calcCond", value); } }
    }
}
