using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// The arguments (parameters) to a progress message,
    /// </summary>
    [ValueClass]
    public interface IProgressMessage
    {
        /// <summary>
        /// TR:
        /// Code refering the progress message.
        /// </summary>
        [JsonProperty(PropertyName = "qMessageCode")]
        int MessageCode { get; set; }

        /// <summary>
        /// TR:
        /// The parameters to fill in the progress message.
        /// </summary>
        [JsonProperty(PropertyName = "qMessageParameters")]
        IEnumerable<string> MessageParameters { get; set; }
    }
}
