/*
 * Writes the automatic log entries for a REST request after it has been handled. The
 * RESTMethodLoggingAttribute on the invoked method decides which of three loggers is used. On any
 * outcome, an audit activity or audit security entry is written at Info if the method asks for
 * one. On failure a service error entry is also written. Result text, object id and name and
 * request sequence id come from the response wrapper, the context's AdditionalInfo, request
 * headers and the parsed parameters.
 */
namespace SelneTro.Common.Logging
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Web;
    using SelneTro.Common.Communication.REST.Server;
    using SelneTro.Common.Communication.Server;
    using SelneTro.Common.Exceptions;
    using SelneTro.ExtendedFramework;
    using SelneTro.Logging;

    public class RESTLogEngine
    {
        private readonly IQSLog _auditActivityLog;
        private readonly IQSLog _auditSecurityLog;
        private readonly IQSLog _serviceLog;

        private const string SUCCESS = "Success";


        /// <summary>
        /// The three facility loggers are fetched once, all for RESTLogEngine's own type.
        /// </summary>
        public RESTLogEngine(IQSLogManager logManager)
        {
            this._serviceLog = logManager.GetLogger(Facility.ServiceService, GetType());
            this._auditActivityLog = logManager.GetLogger(Facility.AuditActivityService, GetType());
            this._auditSecurityLog = logManager.GetLogger(Facility.AuditSecurityService, GetType());
        }

        /// <summary>
        /// Copies the status code into the log status code and lets a BackendException adjust the
        /// log values. The log message is then set to the exception message; this comes last, so it
        /// replaces any message SetLogValues stored.
        /// </summary>
        private static void HandleException(Exception ex, IHttpListenerResponseWrapper httpResponse)
        {
            httpResponse.LogStatusCode = httpResponse.StatusCode;
            (ex as BackendException)?.SetLogValues(httpResponse);
            httpResponse.LogStatusMessage = ex.Message;
        }

        public void LogHandledRequest
        (ParsedRequest parsedRequest,
         ICallContext callContext,
         IHttpListenerRequestWrapper httpListenerRequestWrapper,
         IHttpListenerResponseWrapper httpResponse,
         Exception exception)
        {
            // Any status below 400 counts as success, whether or not an exception was passed.
            bool success = httpResponse.StatusCode < 400;

            if (exception != null)
            {
                // Unwraps reflection and task wrappers so the logged type name and message belong
                // to the underlying exception.
                while (exception is TargetInvocationException || exception is AggregateException)
                {
                    exception = exception.InnerException;
                }

                HandleException(exception, httpResponse);
            }
            
            if (parsedRequest != null)
            {
                // A method without the attribute, or no invoked method at all, gets a default
                // attribute with every flag off, and then no entry is written.
                RESTMethodLoggingAttribute restLoggingAttribute = (RESTMethodLoggingAttribute)(parsedRequest.InvokedTargetMethod?.GetCustomAttributes(typeof(RESTMethodLoggingAttribute), true).FirstOrDefault()) ?? new RESTMethodLoggingAttribute();

                // If the method is annotated with ManualLogging = true do nothing. 
                if (restLoggingAttribute.ManualLogging)
                {
                    return;
                }

                string resultText;
                string logMessage;

                if (success)
                {
                    resultText = SUCCESS;
                    // Success log handling. 
                    if (callContext.AdditionalInfo.ContainsKey(ProductionLogData.HEADER_ADDITIONAL_FIELDS_SUCCESS_MESSAGE))
                    {
                        logMessage = callContext.AdditionalInfo[ProductionLogData.HEADER_ADDITIONAL_FIELDS_SUCCESS_MESSAGE];
                    }
                    else 
                    {
                        logMessage = SUCCESS;
                    }

                    // Example: no stored success message and status 200 give "Success (HTTP code:
                    // 200)".
                    logMessage += string.Format(CultureInfo.InvariantCulture, " (HTTP code: {0})", httpResponse.StatusCode);

                }
                else
                {
                    // Failure log handling. 
                    if (string.IsNullOrEmpty(httpResponse.LogStatusMessage))
                    {
                        // Without a message from HandleException or earlier code, the status
                        // description and status code stand in.
                        httpResponse.LogStatusCode = httpResponse.StatusCode;
                        httpResponse.LogStatusMessage = httpResponse.StatusDescription;
                    }

                    // Uses the exception type name without the word Exception, for example "Error:
                    // InvalidOperation", or the log status message when no exception was given.
                    resultText = ProductionLogData.GenerateErrorMessage(exception != null ? exception.GetType().Name.Replace("Exception", string.Empty) : httpResponse.LogStatusMessage);

                    if (!string.IsNullOrEmpty(httpResponse.LogErrorParameters))
                    {
                        logMessage = ProductionLogData.GenerateParameterErrorMessage(httpResponse.LogStatusMessage, httpResponse.LogErrorParameters);
                    }
                    else
                    {
                        logMessage = httpResponse.LogStatusMessage;
                    }

                    // Example: message "Bad input", parameters "id=1" and status 400 give " Bad
                    // input Parameters: id=1 (HTTP code: 400)", with a leading space.
                    logMessage = string.Format(CultureInfo.InvariantCulture, " {0} (HTTP code: {1})", logMessage, httpResponse.StatusCode);

                }

                // Stays "0" unless the request carries the sequence id header.
                string requestSequenceId = "0";
                if (httpListenerRequestWrapper.Context.Request.Headers.AllKeys.Contains("X-Garvovex-RequestSequenceId"))
                {
                    requestSequenceId = httpListenerRequestWrapper.Context.Request.Headers["X-Garvovex-RequestSequenceId"];
                }

                string objectName = GetObjectNameForRequest(httpListenerRequestWrapper, callContext);

                string objectId = GetObjectIdForRequest(callContext, parsedRequest);

                // This check comes after the lookups above, so internal requests still run them
                // but write nothing.
                if (callContext.UserDirectory == "INTERNAL")
                {
                    // If the request is internal (force synch, attach etc) do not spam log with duplicate messages. 
                    return;
                }

                if (restLoggingAttribute.AuditActivityLog || restLoggingAttribute.AuditSecurityLog)
                {
                    // Activity is checked first, so a method flagged for both audit logs gets only
                    // the activity entry; the security entry uses the remote endpoint as the
                    // client address.
                    if (restLoggingAttribute.AuditActivityLog)
                    {
                        // Activity/interactive command
                        this._auditActivityLog.Info(new AuditActivityLogData(callContext, objectId, objectName, requestSequenceId, restLoggingAttribute.Service, httpListenerRequestWrapper.Url.AbsolutePath, restLoggingAttribute.UseCase, httpResponse.LogStatusCode, resultText), logMessage);
                    }
                    else
                    {
                        // Security-sensitive command
                        this._auditSecurityLog.Info(new AuditSecurityLogData(callContext, restLoggingAttribute.SecurityClassType, httpListenerRequestWrapper.RemoteEndPoint.ToString(), objectId,
                                                              objectName, restLoggingAttribute.Service, httpListenerRequestWrapper.Url.AbsolutePath,
                                                              restLoggingAttribute.UseCase, httpResponse.LogStatusCode, resultText), logMessage);
                    }
                }

                // Service logging. The method is annotated to be logged after completion.
                if (!success)
                {
                    // A failed request gets a service error entry only when the method opted into
                    // at least one of the three logs.
                    if (restLoggingAttribute.AuditServiceLog || restLoggingAttribute.AuditActivityLog || restLoggingAttribute.AuditSecurityLog)
                    {
                        // An undefined use case raises a DebugUtil assertion, and the handler's
                        // full method name is prefixed so the entry still points to its method.
                        if (restLoggingAttribute.UseCase == Logging.UseCase.Undefined && parsedRequest.ParsedMethod != null)
                        {
                            logMessage = parsedRequest.ParsedMethod.MethodFullName + ": " + logMessage;
                            DebugUtil.Assert(false, "RESTLogEngine: Undefined UseCase");
                        }

                        // An empty object id or name falls back to the raw request header, which
                        // is not URL-decoded here.
                        this._serviceLog.Error(new ServiceLogData(callContext, !string.IsNullOrEmpty(objectId) ? objectId : httpListenerRequestWrapper.Headers["X-Garvovex-ObjectId"],
                                                 !string.IsNullOrEmpty(objectName) ? objectName : httpListenerRequestWrapper.Headers["X-Garvovex-ObjectName"],
                                                 requestSequenceId, restLoggingAttribute.Service, httpListenerRequestWrapper.Url.AbsolutePath,
                                                 restLoggingAttribute.UseCase, httpResponse.LogStatusCode, resultText), logMessage);
                    }
                }
            }
        }

        // Get objectName from Request Header or CallContext
        private string GetObjectNameForRequest(IHttpListenerRequestWrapper httpListenerRequestWrapper, ICallContext callContext)
        {
            // First check if the parameter is present in the header. 
            string objectName = string.IsNullOrEmpty(httpListenerRequestWrapper.Headers["X-Garvovex-ObjectName"])
                                 ? callContext.AdditionalInfo.ContainsKey("X-Garvovex-ObjectName") ? callContext.AdditionalInfo["X-Garvovex-ObjectName"] : ProductionLogData.NOT_AVAILABLE
                                 : HttpUtility.UrlDecode(httpListenerRequestWrapper.Headers["X-Garvovex-ObjectName"]);

            // A non-empty header wins and is URL-decoded; otherwise the AdditionalInfo entry set
            // through LogMaster.SetAdditionalInfoFields is used, else Not available.
            return objectName;
        }

        // Get objectId from the CallContext or from the request parameters
        private string GetObjectIdForRequest(ICallContext callContext, ParsedRequest parsedRequest)
        {
            // An object id stored in AdditionalInfo takes precedence over anything found among the
            // method parameters.
            if (!callContext.AdditionalInfo.ContainsKey("X-Garvovex-ObjectId"))
            {
                return GetGuidFromParameters(parsedRequest);
            }

            return callContext.AdditionalInfo["X-Garvovex-ObjectId"];
        }

        private static string GetGuidFromParameters(ParsedRequest parsedRequest)
        {
            string objectId = null;

            // Each pass overwrites objectId, so only the last parameter counts: its value as a
            // string if it is a Guid, otherwise "0"; with no parameters the result is null.
            // Example: (Guid id, string name) gives "0".
            foreach (KeyValuePair<ParameterInfo, object> parameterValue in parsedRequest.ParameterValues)
            {
                objectId = parameterValue.Key.ParameterType == typeof(Guid) ? parameterValue.Value.ToString() : "0";
            }

            return objectId;
        }


    }
}
