/*
 * Records how verification went for one field in one state of a bookmark, with the values found
 * missing, serialized as qState, qField, qVerifyResult and qMissingValues.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    [ValueClass]
    public class BookmarkFieldVerifyWarning : IBookmarkFieldVerifyWarning
    {
        [JsonProperty("qState")]
        public string State
        {
            get => _state;
            set => _state = value;
        }

        [JsonProperty("qField")]
        public string Field
        {
            get => _field;
            set => _field = value;
        }

        [JsonProperty("qVerifyResult")]
        public BookmarkFieldVerifyResultState VerifyResult
        {
            get => _verifyResult;
            set => _verifyResult = value;
        }

        [JsonProperty("qMissingValues")]
        public IEnumerable<string> MissingValues
        {
            get => _missingValues;
            set => _missingValues = value;
        }

        /// <summary>
        /// Starts as NOT_VERIFIED, so a warning whose result is never assigned reports that state.
        /// </summary>
        [JsonIgnore]
        private BookmarkFieldVerifyResultState _verifyResult = BookmarkFieldVerifyResultState.NOT_VERIFIED;

        [JsonIgnore]
        private string _state;
        [JsonIgnore]
        private string _field;
        /// <summary>
        /// Null until assigned; no empty sequence is created for warnings that list no missing
        /// values.
        /// </summary>
        [JsonIgnore]
        private IEnumerable<string> _missingValues;

    }
}
