/*
 * Wraps a sequence of ReloadError entries under the qErrors JSON key; the sequence stays null
 * until assigned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class FailureData : IFailureData
    {
        private IEnumerable<ReloadError> _errors = default;
        [JsonProperty("qErrors")]
        public IEnumerable<ReloadError> Errors { get { return _errors; } set { _errors = value; } }
    }
}
