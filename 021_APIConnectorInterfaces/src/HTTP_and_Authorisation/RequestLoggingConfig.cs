using System;
using System.Linq;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Implementations;
using APIConnectorInterfaces.Tables_and_Data;


namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    /// <summary>
    /// Decides whether a failed request's error is logged before being thrown; the exception is
    /// thrown either way.
    /// </summary>
    public class RequestLoggingConfig
    {
        private readonly int[] _statusCodesToSkip;
        private readonly bool _logError;

        /// <param name="logError">If we should log the error before throwing it</param>
        public static RequestLoggingConfig LogFinalError(bool logError)
        {
            return new RequestLoggingConfig(null, logError);
        }

        /// <param name="statusCodesToSkip">Status codes that still cause an exception
        /// but are not logged.
        /// <br></br>
        /// Useful for skipping NOT FOUND requests, as some APIs
        /// return NOT FOUND when requested resource is out of date but the only
        /// way to find out is to request the resource.
        /// </param>
        public static RequestLoggingConfig SkipStatusCodes(
            bool logError,
            params int[] statusCodesToSkip)
        {
            return new RequestLoggingConfig(statusCodesToSkip, logError);
        }

        private RequestLoggingConfig(int[] statusCodesToSkip, bool logErrorsInternally)
        {
            this._statusCodesToSkip = statusCodesToSkip;
            this._logError = logErrorsInternally;
        }

        /// <summary>
        /// Status codes in the skip list are never logged;
        /// otherwise the configured setting applies.
        /// </summary>
        public bool LogError(int? statusCode)
        {
            // A null status code, such as a connection failure, can never be skipped and falls
            // through to the logError setting.
            if (_statusCodesToSkip != null
                && statusCode.HasValue
                && _statusCodesToSkip.Contains(statusCode.Value))
            {
                return false;
            }

            return _logError;
        }
    }
}
