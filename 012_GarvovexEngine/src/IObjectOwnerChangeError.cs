using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// Error structure is returned when changing object owner.
    /// </summary>  
    [ValueClass]
    public interface IObjectOwnerChangeError
    {
        /// <summary>
        /// TR:
        /// The id of the changed object.
        /// </summary>
        [JsonProperty(PropertyName = "qObjectId")]
        string ObjectId { get; set; }

        /// <summary>
        /// TR:
        /// Error message.
        /// </summary>
        [JsonProperty(PropertyName = "qErrorCode")]
        NxLocalizedErrorCode ErrorCode { get; set; }
    }
}
