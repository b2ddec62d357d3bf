/*
 * Reports the outcome of applying group states as a success flag and a sequence of warnings,
 * serialized as qApplySuccess and qWarnings.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    [ValueClass]
    public class ApplyGroupStatesResult : IApplyGroupStatesResult
    {
        [JsonProperty("qApplySuccess")]
        public bool ApplySuccess
        {
            get => _applySuccess;
            set => _applySuccess = value;
        }

        [JsonProperty("qWarnings")]
        public IEnumerable<ApplyGroupStateWarning> Warnings
        {
            get => _warnings;
            set => _warnings = value;
        }

        [JsonIgnore] private bool _applySuccess;

        /// <summary>
        /// Stays null until assigned; no empty sequence is created here.
        /// </summary>
        [JsonIgnore]
        private IEnumerable<ApplyGroupStateWarning> _warnings;
	}
}
