using System;


namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// A few helpers that don't fit elsewhere cleanly
    /// </summary>
    public class GeneralHelpers
    {
        /// <summary>
        /// Gets the QWC Engine version - at the time of writing identical for all Engine-using components e.g. Service, Standalone, QV.
        /// </summary>
        /// <returns></returns>
        public static Version GetEngineVersion()
        {
            // The version comes from the assembly that holds APIConnectorWrapper.
            return typeof(APIConnectorWrapper).Assembly.GetName().Version;
        }
    }
}
