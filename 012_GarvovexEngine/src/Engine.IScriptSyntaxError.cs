using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
    /// <summary>
    /// A descriptor for an error found in a load script.
    /// </summary>
    [ValueClass]
    public interface IScriptSyntaxError
    {
        /// <summary>Only valid if qErrLen is greater than 0, is then the one-based length of the error within the script</summary>
        [JsonProperty("qErrLen")]
        int ErrLen { get; set; }

        /// <summary>Tab index containing the error</summary>
        [JsonProperty("qTabIx")]
        int TabIx { get; set; }

        /// <summary>One-based line number within tab containing the error</summary>
        [JsonProperty("qLineInTab")]
        int LineInTab { get; set; }

        /// <summary>One-based column number within line containing the error</summary>
        [JsonProperty("qColInLine")]
        int ColInLine { get; set; }

        /// <summary>One-based global error position within script</summary>
        [JsonProperty("qTextPos")]
        int TextPos { get; set; }

        /// <summary>The error is likely a secondary failure (another error is probably to blame)</summary>
        [JsonProperty("qSecondaryFailure")]
        bool SecondaryFailure { get; set; }
    }
}
