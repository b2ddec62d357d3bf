/*
 * Adapts the connector-facing IQwcLogger to a QVX ILogger. Each Trace, Info, Warn and Error call
 * is forwarded at the matching level, with Trace becoming Debug, and always uses typeof(QwcLogger)
 * as the type. Every entry carries a property dictionary from GetAdditionalInfo that merges the
 * pipe name, the fixed source "QWC", the engine call context, the connector id, the sender's type
 * name and the caller's extra items. The constructor's level is only exposed through Level; no
 * method here compares it with a call's level.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Garvovex.Connectors.WebPackage.QWC.Logging
{
    public class QwcLogger : IQwcLogger
    {
        private readonly GarvovexView.Qvx.QvxLibrary.Logging.ILogger _logger;
        private readonly string _pipeName;
        private readonly string _connectorId;
        private readonly EngineCallContext _engineCallContext;
        private readonly APIConnectorInterfaces.eLogLevel _level;
        private readonly string _source = "QWC";

        public QwcLogger(APIConnectorInterfaces.eLogLevel level, GarvovexView.Qvx.QvxLibrary.Logging.ILogger logger, string pipeName, string connectorId, EngineCallContext engineCallContext)
        {
            _level = level;
            _logger = logger;
            _pipeName = pipeName;
            _connectorId = connectorId;
            _engineCallContext = engineCallContext;
        }

        //not required.
        public void SaveLatestErrorMessageAsHtml(string contents) => throw new NotSupportedException();
        public string GetLatestErrorMessageAsHtml() => throw new NotSupportedException();

        /// <summary>
        /// Does nothing, so messages meant only for tests are dropped.
        /// </summary>
        public void LogToTestOnly(object sender, string msg)
        {
        }

        public void Trace(object sender, string msg, APIConnectorInterfaces.AdditionalInfo additionalInfo = null)
        {
            _logger.Log(
                type: typeof(QwcLogger),
                level: LoggingLevel.Debug,
                message: msg,
                exception: null,
                additionalInfo: GetAdditionalInfo(sender, _pipeName, _source, _engineCallContext, _connectorId, additionalInfo)
                );
        }

        public void Warn(object sender, Exception ex, string msg, APIConnectorInterfaces.AdditionalInfo additionalInfo = null)
        {
            _logger.Log(
                type: typeof(QwcLogger),
                level: LoggingLevel.Warn,
                message: msg,
                exception: ex,
                additionalInfo: GetAdditionalInfo(sender, _pipeName, _source, _engineCallContext, _connectorId, additionalInfo)
                );
        }

        /// <summary>
        /// The message-only overload passes a null exception to the full Warn.
        /// </summary>
        public void Warn(object sender, string msg, APIConnectorInterfaces.AdditionalInfo additionalInfo = null) => this.Warn(sender, null, msg, additionalInfo);

        public void Info(object sender, string msg, APIConnectorInterfaces.AdditionalInfo additionalInfo = null)
        {
            _logger.Log(
                type: typeof(QwcLogger),
                level: LoggingLevel.Info,
                message: msg,
                exception: null,
                additionalInfo: GetAdditionalInfo(sender, _pipeName, _source, _engineCallContext, _connectorId, additionalInfo)
                );
        }

        public void Error(object sender, Exception excp, string msg, APIConnectorInterfaces.AdditionalInfo additionalInfo = null)
        {
            _logger.Log(
                type: typeof(QwcLogger),
                level: LoggingLevel.Error,
                message: msg,
                exception: excp,
                additionalInfo: GetAdditionalInfo(sender, _pipeName, _source, _engineCallContext, _connectorId, additionalInfo)
                );
        }

        /// <summary>
        /// Starts from AdditionalInfoHelper's dictionary for the pipe, source and call context. It
        /// then adds ConnectorId, and the sender's runtime type name when a sender is given,
        /// through AddIfNotPresent. The caller's items are applied last and overwrite existing
        /// keys. For example, an item with key ConnectorId and value X leaves X in the result,
        /// whatever was there before.
        /// </summary>
        private static IDictionary<string, string> GetAdditionalInfo(object sender, string pipeName, string source, EngineCallContext engineCallContext, string connectorId, APIConnectorInterfaces.AdditionalInfo additionalInfo)
        {
            var additionalInfoDic = GarvovexView.Qvx.QvxLibrary.Logging.AdditionalInfoHelper.GetAdditionalInfo(pipeName, source, engineCallContext);
            additionalInfoDic.AddIfNotPresent("ConnectorId", connectorId);

            if (sender != null)
                additionalInfoDic.AddIfNotPresent("Sender", sender.GetType().Name);

            if (additionalInfo != null)
            {
                foreach (var item in additionalInfo.Items)
                {
                    // Only DictionaryEntry items with a non-null value are copied, with key and
                    // value turned into strings. A null value is skipped, so it cannot clear an
                    // existing key. Any other item type triggers DebugHelper.Fail and is not
                    // added.
                    if (item is DictionaryEntry entry)
                    {
                        if (entry.Value != null)
                        {
                            var key = entry.Key.ToString();
                            var value = entry.Value.ToString();
                            if (additionalInfoDic.ContainsKey(key))
                                additionalInfoDic[key] = value;
                            else
                                additionalInfoDic.Add(key, value);
                        }
                    }
                    else
                    {
                        DebugHelper.Fail("AdditionalInfo item was not a DictionaryEntry");
                    }

                }
            }
            return additionalInfoDic;
        }

        public APIConnectorInterfaces.eLogLevel Level => _level;
    }
}
