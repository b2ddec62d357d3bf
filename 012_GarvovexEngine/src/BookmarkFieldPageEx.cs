/*
 * Describes a page of a bookmarked field within a named state, bounded by a start and an end
 * index.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
	[ValueClass]
	public class BookmarkFieldPageEx : IBookmarkFieldPageEx
    {

        [JsonProperty("qStateName")]
        public string StateName
        {
            get => _stateName;
            set => _stateName = value;
        }

        [JsonProperty("qStartIndex")]
        public int StartIndex
        {
            get => _startIndex;
            set => _startIndex = value;
        }

        [JsonProperty("qEndIndex")]
        public int EndIndex
        {
            get => _endIndex;
            set => _endIndex = value;
        }

        /// <summary>
        /// Defaults to "$", so a page whose state name is never set uses that name.
        /// </summary>
        [JsonIgnore]
		private string _stateName = "$";

		/// <summary>
		/// A fresh page spans 0 to 0; nothing here ties EndIndex to StartIndex.
		/// </summary>
		[JsonIgnore]
        private int _startIndex = 0;

        [JsonIgnore]
        private int _endIndex = 0;
	}
}
