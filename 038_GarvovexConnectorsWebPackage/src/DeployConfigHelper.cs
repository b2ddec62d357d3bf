/*
 * Turns a logging-level string from deploy config into one of two enums. One is LoggingLevel,
 * through a fixed case-insensitive mapping with Info as the fallback. The other is eLogLevel,
 * through Enum.Parse.
 */
using System;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Logging;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage
{
    static public class DeployConfigHelper
    {
        static public LoggingLevel ConvertFromQwcLevel(string level)
        {
            // Null or blank input goes through DebugHelper.Fail and then falls back to Info rather
            // than throwing.
            if (string.IsNullOrWhiteSpace(level))
            {
                DebugHelper.Fail($"Unspecified LoggingLevel '{level}', using Info.");
                return LoggingLevel.Info;
            }
            switch (level.ToUpperInvariant())
            {
                // TRACE has no case of its own and maps to Debug, the same as DEBUG.
                case "TRACE":
                case "DEBUG": return LoggingLevel.Debug;
                case "INFO": return LoggingLevel.Info;
                case "WARN": return LoggingLevel.Warn;
                case "ERROR": return LoggingLevel.Error;
                case "OFF": return LoggingLevel.Off;

                default:
                    DebugHelper.Fail($"Unexpected LoggingLevel '{level}', using Info.");
                    return LoggingLevel.Info;
            }
        }
        static public eLogLevel ParseQwcLevel(string levelAsString)
        {
            // The parse ignores case, so "trace" works. An unknown name throws ArgumentException
            // and null throws ArgumentNullException; there is no fallback as in
            // ConvertFromQwcLevel.
            return (eLogLevel) Enum.Parse(typeof(eLogLevel), levelAsString, true);
        }
    }
}
