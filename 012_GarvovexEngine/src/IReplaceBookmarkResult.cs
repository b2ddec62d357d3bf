using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// Result of replace bookmark. See <c>ReplaceBookmarkAsync(String, GenericBookmark, Boolean)</c>.
    /// </summary>
    [ValueClass]
    public interface IReplaceBookmarkResult
    {
        /// <summary>
        /// Bookmark information
        /// </summary>
        [JsonProperty(PropertyName = "qInfo")]
        NxInfo Info { get; set; }

        /// <summary>
        /// Bookmark return.
        /// </summary>
        [JsonProperty(PropertyName = "qReturn")]
        GenericBookmark Return { get; set; }
    }
}
