using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// The data that can be retrieved from a particular reload progress update.
    /// </summary>
    [ValueClass]
    public interface IProgressData
    {
        /// <summary>
        /// TR:
        /// Reload has been started.
        /// </summary>
        [JsonProperty(PropertyName = "qStarted")]
        bool Started { get; set; }

        /// <summary>
        /// TR:
        /// Indicates that the reload has successfully completed.
        /// </summary>
        [JsonProperty(PropertyName = "qFinished")]
        bool Finished { get; set; }

        /// <summary>
        /// TR:
        /// Indicates the progress of the reload.
        /// </summary>
        [JsonProperty(PropertyName = "qCompleted")]
        long Completed { get; set; }

        /// <summary>
        /// TR:
        /// Indicates the total amount of the reload
        /// </summary>
        [JsonProperty(PropertyName = "qTotal")]
        long Total { get; set; }

        /// <summary>
        /// TR:
        /// The amount of memory that has been consumed so far.
        /// </summary>
        [JsonProperty(PropertyName = "qKB")]
        int KB { get; set; }

        /// <summary>
        /// TR:
        /// The amount of milliseconds used so far.
        /// </summary>
        [JsonProperty(PropertyName = "qMillisecs")]
        int Millisecs { get; set; }

        /// <summary>
        /// TR:
        /// Indicates whether the user should be interrupted or not.
        /// </summary>
        [JsonProperty(PropertyName = "qUserInteractionWanted")]
        bool UserInteractionWanted { get; set; }

        /// <summary>
        /// TR:
        /// The persistent part of the progress (will be reported at all progress callbacks).
        /// </summary>
        [JsonProperty(PropertyName = "qPersistentProgress")]
        string PersistentProgress { get; set; }

        /// <summary>
        /// TR:
        /// The transient part of the progress (only applies to the current progress callback).
        /// </summary>
        [JsonProperty(PropertyName = "qTransientProgress")]
        string TransientProgress { get; set; }

        /// <summary>
        /// TR:
        /// Error data concerning the progress.
        /// </summary>
        [JsonProperty(PropertyName = "qErrorData")]
        IEnumerable<ErrorData> ErrorData { get; set; }

        /// <summary>
        /// TR:
        /// A collection of arguments (paramers) to the persistent progress message.
        /// </summary>
        [JsonProperty(PropertyName = "qPersistentProgressMessages")]
        IEnumerable<ProgressMessage> PersistentProgressMessages { get; set; }

        /// <summary>
        /// TR:
        /// A collection of arguments (paramers) to the transient progress message.
        /// </summary>
        [JsonProperty(PropertyName = "qTransientProgressMessage")]
        ProgressMessage TransientProgressMessage { get; set; }
    }
}
