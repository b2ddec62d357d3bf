/*
 * Adapts the connector progress interface to logging and to a cancellation check supplied by the
 * caller. Progress updates are written only as trace messages. Cancellation stays false until
 * SetIsCancelled supplies a callback, and the debug info passed with it appears in the log when
 * that callback reports cancellation.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using ConnectorLogLevel = APIConnectorInterfaces.eLogLevel;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class QwcProgress : IProgress
    {
        private readonly string _connectorId;
        private readonly IQwcLogger _logger;
        private Func<bool> _isCancelled;
        private string _debugInfo = "N/A";

        public QwcProgress(string connectorId, IQwcLogger logger)
        {
            _connectorId = connectorId;
            _logger = logger;
        }

        public void SetIsCancelled(Func<bool> isCancelled, string debugInfo)
        {
            _isCancelled = isCancelled;
            _debugInfo = debugInfo;
        }

        public bool Cancelled
        {
            get
            {
                if (_isCancelled == null)

                {
                    return false;
                }
                // The callback runs on every read, and each read that returns true writes another
                // log entry.
                var result = _isCancelled.Invoke();

                if(result)
                {
                    _logger.Info(this, $"Cancelled load ({_debugInfo})");
                }

                return result;
            }
        }

        public void Set(int max, int current, string msg)
        {
            // The level check keeps the message from being formatted when trace output is off.
            if (_logger.Level <= ConnectorLogLevel.TRACE)
            {
                _logger.Trace(this, $"{_connectorId} {current} of {max}: {msg}");
            }
        }

        public void Finish()
        {
        }
    }
}
