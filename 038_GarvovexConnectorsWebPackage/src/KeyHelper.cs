/*
 * Command-line support for setting the encryption key, plus a small flag holder for whether a key
 * is still needed. GetNamedArguments turns "-name value" or "/name value" pairs into a dictionary.
 * SetKey reads the "key" entry from that dictionary, checks its UTF-8 size and hands it to a
 * KeyProvider rooted at the path service's keys folder. SetKey reports every outcome through a
 * logger built for that call and does not throw.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.WebPackage.QWC.Logging;
using Garvovex.Connectors.WebPackage.Services;
using Garvovex.Connectors.WebPackage.Startup;
using CaldaRix.Startup;
using System;
using System.Collections.Generic;
using System.Text;

namespace Garvovex.Connectors.WebPackage
{
    public static class KeyHelper
    {
        private static readonly string KeyArg = "key";

        private const int MIN_ORIGINAL_KEY_SIZE = 32;
        private const int MAX_ORIGINAL_KEY_SIZE = 4096;

        public static Dictionary<string, string> GetNamedArguments(string[] args)
        {
            var res = new Dictionary<string, string>();
            // Example: {"-key", "abc", "x", "/v"} gives {"key": "abc"}; "x" has no name and is
            // skipped, and "/v" has no following token so it is dropped. A repeated name keeps its
            // last value, and names compare case-sensitively.
            for (var ix=0; ix<args.Length; ix++)
            {
                var arg = args[ix];
                if (string.IsNullOrWhiteSpace(arg)) continue;

                if (arg.StartsWith("/") || arg.StartsWith("-"))
                {
                    var argName = arg.Substring(1).Trim();
                    if (string.IsNullOrEmpty(argName)) continue;

                    var nextIx = ix + 1;
                    if (nextIx < args.Length)
                    {
                        res[argName] = args[nextIx];
                        // The value token is consumed even if it starts with "-" or "/", so "-a
                        // -b" maps "a" to "-b".
                        ix = nextIx;
                    }
                }
            }
            return res;
        }

        public static void SetKey(Dictionary<string, string> argDictionary, IPathService pathService, ExecutionMode executionMode = default(ExecutionMode))
        {
            var pipeName = "SET-KEY-CONSOLE";
            var loggerFactory = new QwcLoggerFactory(new LoggingConfig()
            {
                ExecutionMode = executionMode,
                LogApiCalls = false,
                LoggingLevel = eLogLevel.debug,
                LoggingType = pipeName,
                PipeName = "dummy-not-used",
                SdkLoggingLevel = GarvovexView.Qvx.QvxLibrary.Logging.LoggingLevel.Info
            });

            var logger = loggerFactory.GlobalLogger;
            try
            {
                // A missing "key" entry throws KeyNotFoundException, which the catch below logs as
                // unhandled.
                var key = argDictionary[KeyArg];
                if (string.IsNullOrEmpty(key))
                {
                    logger.Error(typeof(KeyHelper), null, KeyArg + " was used but value is null or empty!");
                    return;
                }
                key = key.Trim();
                var originalKeyBytes = Encoding.UTF8.GetBytes(key);
                // The bounds are inclusive and count bytes, not characters: 32 ASCII characters
                // pass, and so do 16 two-byte characters.
                if (originalKeyBytes.Length < MIN_ORIGINAL_KEY_SIZE || originalKeyBytes.Length > MAX_ORIGINAL_KEY_SIZE)
                {
                    logger.Error(typeof(KeyHelper), null, string.Format("{0} should be a secure random string between {1} and {2} bytes when UTF8 encoded.",
                        KeyArg, MIN_ORIGINAL_KEY_SIZE, MAX_ORIGINAL_KEY_SIZE));
                    return;
                }

                var keyProvider = new KeyProvider(ProductServices_QSEoW.QSEoW_ParamKeyIdPrefix, pathService.KeysPath(), logger);
                keyProvider.InitKey(key);
                logger.Info(typeof(KeyHelper), KeyArg + " set successfully!");
            }
            catch (Exception ex)
            {
                logger.Error(typeof(KeyHelper), ex, "Unhandled exception, " + KeyArg + " was not set.");
            }
            finally
            {
                // Runs after the early returns too, so the per-call logger factory is shut down on
                // every path.
                loggerFactory.ShutdownLoggers();
            }
        }
    }

    /// <summary>
    /// Both flags only ever move from false to true, so once a key has been marked as explicitly
    /// set, IsKeyRequiredButNotSet stays false.
    /// </summary>
    public class KeyState : IKeyState
    {
        private bool _isKeyExplicitlySet = false;
        private bool _requiresKey = false;
        public void SetAsExplicitlySet()
        {
            _isKeyExplicitlySet = true;
        }
        public void SetRequiresKey()
        {
            _requiresKey = true;
        }

        public static readonly string KeyMessingMessage = "ENCRYPTION_KEY_MISSING - you must manually set an encryption key before creating new connections.";

        public bool IsKeyRequiredButNotSet
        {
            get
            {
                return _requiresKey && !_isKeyExplicitlySet;
            }
        }
    }
}
