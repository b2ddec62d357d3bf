using System;

namespace APIConnectorInterfaces.Interfaces
{
    /// <summary>
    /// Allows a listener to resister with an object to receive a copy of its log messages at a specific logging event levepl
    /// </summary>
    public interface ISupportSimpleLogListener
    {
        /// <summary>
        /// Takes a callback that receives each log message with its level.
        /// </summary>
        void SetListener(Action<eLogLevel, string> ac);
    }
}
