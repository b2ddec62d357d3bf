using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// Detailed information about a load script error.
    /// </summary>
    [ValueClass]
    public interface IReloadError
    {
        /// <summary>
        /// Local error string with information about the load script error.
        /// </summary>
        [JsonProperty(PropertyName = "qError")]
        string Error { get; set; }

        /// <summary>
        /// Local syntax error string with information about the syntax issue, if syntax check is enabled.
        /// </summary>
        [JsonProperty(PropertyName = "qDescription")]
        string Description { get; set; }

        /// <summary>
        /// The load script code that caused the error.
        /// </summary>
        [JsonProperty(PropertyName = "qLine")]
        string Line { get; set; }

        /// <summary>
        /// The load script file name and line in the file that caused the error.
        /// </summary>
        [JsonProperty(PropertyName = "qLineNumber")]
        int LineNumber { get; set; }

        /// <summary>
        /// Load script error code. Returned by ScriptEngine.
        /// </summary> 
        [JsonProperty(PropertyName = "qCode")]
        int Code { get; set; }

        /// <summary>
        /// Object with the following structure.
        /// </summary>
        [JsonProperty(PropertyName = "qTitle")]
        NxLocalizedErrorCode Title { get; set; }
    }
}
