using System.IO;

namespace Garvovex.Connectors.SDK.Common.Logging
{
    public static class SdkLogHelper
    {
        /// <summary>The folder the connector logs go to: GarvovexConnectorLogs in the temp folder, in either mode.</summary>
        public static string GetLogDirectory(ExecutionMode executionMode)
        {
            return Path.Combine(Path.GetTempPath(), "GarvovexConnectorLogs");
        }
    }
}
