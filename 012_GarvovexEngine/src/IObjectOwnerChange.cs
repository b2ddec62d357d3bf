using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// Object structure is returned when changing object owner.
    /// </summary>
    [ValueClass]
    public interface IObjectOwnerChange
    {
        /// <summary>
        /// TR:
        /// The id of the changed object.
        /// </summary>
        [JsonProperty(PropertyName = "qObjectId")]
        string ObjectId { get; set; }

        /// <summary>
        /// TR:
        /// The id of the owner of the changed object.
        /// </summary>
        [JsonProperty(PropertyName = "qOwnerId")]
        string OwnerId { get; set; }
    }
}
