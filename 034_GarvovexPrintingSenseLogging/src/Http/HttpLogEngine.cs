/*
 * Writes the log entries for a finished REST request, driven by the flags on the action's
 * LogActionFilterAttribute. LogHandledRequest unwraps reflection wrappers from the exception and
 * builds a status string and message that differ for success and failure. It then writes an audit
 * activity or audit security entry when either flag is set. A failed request also gets a service
 * error entry when any audit flag is set. Object name and id come from request headers, the call
 * context's additional info or the query string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.ServiceModel.Channels;
using System.Web;
using System.Web.Http.Dependencies;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Common.Logging;
using SelneTro.Logging;

namespace Garvovex.Printing.Sense.Logging.Http
{
    public class HttpLogEngine
    {
        private const string SUCCESS = "Success";
        private readonly IQSLog _auditActivityLog;
        private readonly IQSLog _auditSecurityLog;
        private readonly IQSLog _serviceLog;

        public HttpLogEngine(IQSLogManager logManager)
        {
            _serviceLog = logManager.GetLogger(Facility.Service, GetType());
            _auditActivityLog = logManager.GetLogger(Facility.Audit, GetType());
            _auditSecurityLog = logManager.GetLogger(Facility.AuditSecurity, GetType());
        }

        /// <summary>
        /// The status code is copied even when ex is null; the message is copied only when there is
        /// an exception.
        /// </summary>
        private void ExtractExceptionInfo(Exception ex,
                                          HttpResponseMessage httpResponse,
                                          ref ExceptionLoggingInfo info)
        {
            info.LogStatusCode = (int)httpResponse.StatusCode;

            if (ex != null)
            {
                info.LogStatusMessage = ex.Message;
            }
        }

        public void LogHandledRequest(LogActionFilterAttribute restMethodAttribute,
                                      HttpRequestMessage httpRequest,
                                      HttpResponseMessage httpResponse,
                                      Exception exception)
        {
            // A new call context is made for each request, with a fresh Guid as its trace
            // repository value. Its AdditionalInfo is what the success-info, object-name and
            // object-id lookups below read.
            var callContext = new CallContext
            {
                TraceValue =
                {
                    Repository = Guid.NewGuid().ToString()
                }
            };

            // Any status below 400 counts as success, so a 302 is logged as a success while a 404
            // or 500 takes the failure branch.
            var success = (int)httpResponse.StatusCode < 400;
            var message = "";
            var exceptionInfo = new ExceptionLoggingInfo();

            if (exception != null)
            {
                // Peeling every TargetInvocationException layer makes the logged type and message
                // those of the inner exception. If a wrapper has no inner exception, exception
                // becomes null here.
                while (exception is System.Reflection.TargetInvocationException)
                {
                    exception = exception.InnerException;
                }
                ExtractExceptionInfo(exception, httpResponse, ref exceptionInfo);
            }

            // This check comes after exception extraction. A missing attribute still gives a
            // service error entry, but no other entry.
            if (restMethodAttribute == null)
            {
                _serviceLog.Error(new ServiceLogData(UseCase.NodeToNodeCommunication, GarvovexService.Printing, -1, "Error"), "RESTEngine: Internal error: NullPointer: restMethodAttribute");
                return;
            }

            // ManualLogging suppresses every entry below.
            if (restMethodAttribute.ManualLogging)
            {
                return;
            }
            string logStatusStr;
            if (success)
            {
                logStatusStr = SUCCESS;
                // Example: a 200 with no success-info entry gives "Success (HTTP code: OK)",
                // because the status enum formats by name.
                message = callContext.AdditionalInfo.ContainsKey("X-Garvovex-SuccessInfo")
                              ? callContext.AdditionalInfo["X-Garvovex-SuccessInfo"]
                              : SUCCESS;
                message += string.Format(CultureInfo.InvariantCulture, " (HTTP code: {0})", httpResponse.StatusCode);
            }
            else
            {
                // Makes LogStatusCode hold the response code when no exception supplied a message.
                if (string.IsNullOrEmpty(exceptionInfo.LogStatusMessage))
                {
                    exceptionInfo.LogStatusCode = (int)httpResponse.StatusCode;
                }

                // The status string uses the exception type name with "Exception" removed, so
                // ArgumentNullException becomes "ArgumentNull". Without an exception it falls back
                // to the status message, which may be null.
                logStatusStr = ProductionLogData.GenerateErrorMessage(
                    exception != null ? exception.GetType().Name.Replace("Exception", "") : exceptionInfo.LogStatusMessage);

                if (!string.IsNullOrEmpty(exceptionInfo.LogErrorParameters))
                {
                    message = ProductionLogData.GenerateParameterErrorMessage(exceptionInfo.LogStatusMessage,
                                                                              exceptionInfo.LogErrorParameters);
                }
                else
                {
                    message = exceptionInfo.LogStatusMessage;
                }

                // Example: a 500 with message "Timeout" becomes " Timeout (HTTP code:
                // InternalServerError)", leading space included.
                message = string.Format(CultureInfo.InvariantCulture, " {0} (HTTP code: {1})", message,
                                        httpResponse.StatusCode);
            }

            // When both audit flags are set, only the activity entry is written.
            if (restMethodAttribute.AuditActivityLog || restMethodAttribute.AuditSecurityLog)
            {
                var objectName = GetObjectNameForRequest(httpRequest, callContext);
                var objectIdStr = GetObjectIdForRequest(callContext, httpRequest);
                if (restMethodAttribute.AuditActivityLog)
                {
                    _auditActivityLog.Info(
                        new AuditActivityLogData(callContext,
                            objectIdStr,
                            objectName,
                            restMethodAttribute.Service,
                            httpRequest.RequestUri.AbsolutePath,
                            restMethodAttribute.UseCase,
                            exceptionInfo.LogStatusCode,
                            logStatusStr), message);
                }
                else
                {
                    _auditSecurityLog.Info(
                        new AuditSecurityLogData(callContext,
                            restMethodAttribute.SecurityClassType,
                            Convert.ToString(GetClientIpAddress(httpRequest), CultureInfo.InvariantCulture),
                            objectIdStr,
                            objectName,
                            restMethodAttribute.Service,
                            httpRequest.RequestUri.AbsolutePath,
                            restMethodAttribute.UseCase,
                            exceptionInfo.LogStatusCode,
                            logStatusStr), message);
                }
            }

            if (!success)
            {
                // A successful request never reaches the service log from here.
                if (restMethodAttribute.AuditServiceLog || restMethodAttribute.AuditActivityLog || restMethodAttribute.AuditSecurityLog)
                {
                    // The HTTP verb is prefixed only for requests with no declared use case.
                    if (restMethodAttribute.UseCase == UseCase.Undefined && httpRequest.Method != null)
                        message = httpRequest.Method.Method + ": " + message;

                    IEnumerable<string> objectId;
                    IEnumerable<string> objectName;
                    // TryGetValues leaves the out value null when the header is absent. The checks
                    // below turn that into a null object id or name. These header values are
                    // passed raw, not URL-decoded.
                    httpRequest.Headers.TryGetValues("X-Garvovex-ObjectId", out objectId);
                    httpRequest.Headers.TryGetValues("X-Garvovex-ObjectName", out objectName);
                    _serviceLog.Error(new ServiceLogData(callContext,
                        objectId != null ? ((IEnumerable<string>) objectId).FirstOrDefault() : null,
                        objectName != null ? ((IEnumerable<string>) objectName).FirstOrDefault() : null,
                        restMethodAttribute.Service,
                        httpRequest.RequestUri.AbsolutePath,
                        restMethodAttribute.UseCase,
                        exceptionInfo.LogStatusCode,
                        logStatusStr),
                        message);
                }
            }
        }

        /// <summary>
        /// Prefers the first ObjectName header value, URL-decoded. If that is missing or empty, it
        /// uses the call context's ObjectName entry, and otherwise the literal "Not available".
        /// </summary>
        private string GetObjectNameForRequest(HttpRequestMessage httpListenerRequestWrapper, ICallContext callContext)
        {
            string returnString;
            IEnumerable<string> values; 
            httpListenerRequestWrapper.Headers.TryGetValues("X-Garvovex-ObjectName", out values);
            var temp = values != null ? ((IEnumerable<string>)values).FirstOrDefault() : null;
            if (string.IsNullOrEmpty(temp))
            {
                returnString = callContext.AdditionalInfo.ContainsKey("X-Garvovex-ObjectName")
                                   ? callContext.AdditionalInfo["X-Garvovex-ObjectName"]
                                   : "Not available";
            }
            else
            {
                // Decoding turns "My%20Report" into "My Report"; plus signs also decode to spaces.
                returnString = HttpUtility.UrlDecode(temp);
            }

            return returnString;
        }

        /// <summary>
        /// The call context's ObjectId entry wins; otherwise the id is taken from the query string.
        /// </summary>
        private string GetObjectIdForRequest(ICallContext callContext, HttpRequestMessage request)
        {
            if (!callContext.AdditionalInfo.ContainsKey("X-Garvovex-ObjectId"))
            {
                return GetGuidFromParameters(request);
            }
            return callContext.AdditionalInfo["X-Garvovex-ObjectId"];
        }

        /// <summary>
        /// Each query parameter overwrites the result, so only the last one counts: a valid Guid
        /// value is returned as is, and anything else gives "0". No parameters gives null. So
        /// ?x=1&amp;id=&lt;guid&gt; returns the guid, while ?id=&lt;guid&gt;&amp;x=1 returns "0".
        /// </summary>
        private string GetGuidFromParameters(HttpRequestMessage request)
        {
            string guidStr = null;

            foreach (var parameter in request.GetQueryNameValuePairs())
            {
               Guid parsedGuid;
               guidStr = !Guid.TryParse(parameter.Value, out parsedGuid) ? "0" : parameter.Value;
            }

            return guidStr;
        }

        /// <summary>
        /// Uses the same first two sources as AuditLogData.GetClientIp, without the ambient
        /// HttpContext fallback, and returns null when neither property exists. IPAddress.Parse
        /// throws FormatException for an address string it cannot parse.
        /// </summary>
        public static IPAddress GetClientIpAddress(HttpRequestMessage request)
        {
            //Web-hosting
            if (request.Properties.ContainsKey("MS_HttpContext"))
            {

                return IPAddress.Parse(((HttpContextBase)request.Properties["MS_HttpContext"]).Request.UserHostAddress);
            }

            //Self-hosting
            if (request.Properties.ContainsKey(RemoteEndpointMessageProperty.Name))
            {
                return
                    IPAddress.Parse(
                        ((RemoteEndpointMessageProperty)
                         request.Properties[RemoteEndpointMessageProperty.Name]).Address);
            }

            return null;
        }
    }
}
