/*
 * Records an info object and the index of its active field, serialized as qInfo and qActiveField;
 * ActiveField starts at zero.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class CyclicGroupPosition : ICyclicGroupPosition
    {
        private NxInfo _info = default;
        private int _activeField = default;
        [JsonProperty("qInfo")]
        public NxInfo Info { get { return _info; } set { _info = value; } }
        [JsonProperty("qActiveField")]
        public int ActiveField { get { return _activeField; } set { _activeField = value; } }
    }
}
