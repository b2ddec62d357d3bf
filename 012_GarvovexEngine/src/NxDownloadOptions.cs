/*
 * Holds the options of a download request as plain fields, serialized by Newtonsoft.Json under the
 * q-prefixed property names.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxDownloadOptions: INxDownloadOptions
    {
        private string _bookmarkId = null;
        /// <summary>
        /// Defaults to 3600 when neither a caller nor deserialized JSON sets it.
        /// </summary>
        private int _expires = 3600;
        private bool _serveOnce = false;

        [JsonProperty("qBookmarkId")]
        public string BookmarkId { get => _bookmarkId; set => _bookmarkId = value; }

        [JsonProperty("qExpires")]
        public int Expires { get => _expires; set => _expires = value; }

        [JsonProperty("qServeOnce")]
        public bool ServeOnce { get => _serveOnce; set => _serveOnce = value; }
    }
}
