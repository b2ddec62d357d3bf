/*
 * Describes one warning from applying group state: the state concerned and the warning kind,
 * serialized as qState and qType.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class ApplyGroupStateWarning : IApplyGroupStateWarning
    {
        [JsonProperty("qState")]
        public GroupState State
        {
            get => _state;
            set => _state = value;
        }

        [JsonProperty("qType")]
        public ApplyGroupStateWarningType Type
        {
            get => _type;
            set => _type = value;
        }

        /// <summary>
        /// Backing fields are excluded from JSON so each value is written once, through its
        /// property.
        /// </summary>
        [JsonIgnore]
        private GroupState _state;

        [JsonIgnore]
        private ApplyGroupStateWarningType _type;
	}
}
