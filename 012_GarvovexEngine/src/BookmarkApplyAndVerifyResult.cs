/*
 * Bundles the outcome of applying and verifying a bookmark: a success flag, per-field verification
 * warnings and a nested group-state result, each under its q-prefixed name.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    [ValueClass]
    public class BookmarkApplyAndVerifyResult : IBookmarkApplyAndVerifyResult
    {
        [JsonProperty("qApplySuccess")]
        public bool ApplySuccess
        {
            get => _applySuccess;
            set => _applySuccess = value;
        }

        [JsonProperty("qWarnings")]
        public IEnumerable<BookmarkFieldVerifyWarning> Warnings
        {
            get => _warnings;
            set => _warnings = value;
        }

        /// <summary>
        /// Group-state warnings travel inside this nested result, so they sit under
        /// qGroupStateResult and not in this object's own qWarnings.
        /// </summary>
        [JsonProperty("qGroupStateResult")]
        public ApplyGroupStatesResult GroupStateResult
        {
            get => _groupStateResult;
            set => _groupStateResult = value;
        }



        [JsonIgnore] private bool _applySuccess;

        /// <summary>
        /// Both reference fields stay null until assigned.
        /// </summary>
        [JsonIgnore]
        private IEnumerable<BookmarkFieldVerifyWarning> _warnings;

        [JsonIgnore]
        private ApplyGroupStatesResult _groupStateResult;
	}
}
