/*
 * Runs each queued request through its checks and its handler, then ends it in a final state. A
 * secure connection must have a client certificate that can be extracted and that the validator
 * accepts, and every request must pass the XRF key check; either failure answers 403 and closes
 * the response. Security exceptions from the handler become 403, other handler exceptions 500, and
 * exceptions outside that inner block mark the request FailedToServe. For a duplicatable item, the
 * original's response body is captured in a buffer so that the identical requests queued with it
 * can copy the response instead of running the handler again. A recording is queued for writing
 * only when communication recording is enabled.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.Server
{
    internal sealed class HttpConnectionQueueHandler : IHttpConnectionQueueHandler
    {
        private readonly IRecorder _recorder;
        private readonly ISelneTroClientCertificateValidator _selneTroClientCertValidator;
        private readonly IQSLog _systemLog;
        private readonly IHttpConnectionQueue _connectionQueue;
        private readonly IServerGlobalParameters _globalParameters;

        public HttpConnectionQueueHandler(
            Func<IRecorder> recorderProvider,
            ISelneTroClientCertificateValidator selneTroClientCertValidator,
            IHttpConnectionQueue connectionQueue,
            IServerGlobalParameters globalParameters,
            IQSLogManager logManager)
        {
            _selneTroClientCertValidator = selneTroClientCertValidator;
            // The provider is called once here, and the recorder it returns is kept for this
            // object's life and disposed with it.
            _recorder = recorderProvider();
            _connectionQueue = connectionQueue;
            _globalParameters = globalParameters;
            _systemLog = logManager.GetLogger(Facility.Common, GetType());
        }

        public void HandleItem(IHttpConnectionQueueItem item)
        {
            // Non-duplicatable requests are handled directly, with no capture of the response
            // body.
            if (!item.Request.IsDuplicatable)
            {
                HandleConnection(item.Request, item.RequestHandler);
                return;
            }

            // The buffer has to stay open until every duplicate has been served, because the
            // duplicates may copy the original response out of it, so the loop runs inside this
            // using block.
            using (var originalResponseStream = new StreamRecording())
            {
                // Activated before the handler runs, so the whole response body written by the
                // handler lands in the buffer.
                item.Request.ActivateRecording(originalResponseStream);
                var originalRequest = HandleConnection(item.Request, item.RequestHandler);

                _connectionQueue.RemoveFromPossibleDuplication(item);

                foreach (var duplicatedRequest in item.RequestDuplicates)
                {
                    // The original is passed on only if it reached Served without the 403 or 500
                    // of a failed handler. Otherwise each duplicate runs the handler itself rather
                    // than copying a failed or forbidden response.
                    HandleConnection(duplicatedRequest, item.RequestHandler, originalRequest.State == ContextState.Served && originalRequest.Response.StatusCode != (int)HttpStatusCode.Forbidden && originalRequest.Response.StatusCode != (int)HttpStatusCode.InternalServerError ? originalRequest : null);
                }
            }
        }

        /// <summary>
        /// Returns the context that InnerHandleConnection hands back and queues its recording only
        /// when the context has one and RecordCommunication is enabled.
        /// </summary>
        internal IHttpListenerRequestContext HandleConnection(IHttpListenerRequestContext request, IRequestHandler requestHandler, IHttpListenerRequestContext duplicatedRequest = null)
        {
            var handledRequest = InnerHandleConnection(request, requestHandler, duplicatedRequest);
            if (handledRequest.Recording != null && _globalParameters.RecordCommunication.Enabled)
            {
                _recorder.QueueRecording(handledRequest.Recording);
            }

            return handledRequest;
        }

        internal IHttpListenerRequestContext InnerHandleConnection(IHttpListenerRequestContext request,
                                                                   IRequestHandler requestHandler,
                                                                   IHttpListenerRequestContext duplicatedRequest = null)
        {
            // Moving to Running first stamps the recording's HandleTime before any check runs.
            request.SetState(ContextState.Running);
            _systemLog.Debug(() => string.Format(CultureInfo.InvariantCulture, "Handling request {0}", request.RawUrl));

            try
            {
                string error;
                Exception exception;
                // Only secure connections are checked for a certificate. On failure the error text
                // becomes the status description, and the InvalidConnection state flushes and
                // closes the output stream.
                if (request.IsSecureConnection && !HasValidClientCertificate(request, out error, out exception))
                {
                    return request.SetState(ContextState.InvalidConnection, HttpStatusCode.Forbidden, error,
                                            exception: exception);
                }

                // This 403 writes an explanatory body before the stream is closed, unlike the
                // certificate failure.
                if (!request.IsXrfKeyOk)
                {
                    return request.SetState(ContextState.InvalidConnection, HttpStatusCode.Forbidden,
                                            responseBody: "XSRF prevention check failed. Possible XSRF discovered.");
                }

                try
                {
                    // The handler runs when no original was given or when the copy fails.
                    // TryCopyResponse fails when the original is not an HttpListenerRequestContext
                    // whose response is an HttpListenerResponseWrapper.
                    if (duplicatedRequest == null || !request.TryCopyResponse(duplicatedRequest))
                    {
                        request.HandleRequest(requestHandler);
                    }

                    request.SetState(ContextState.Served);
                }
                catch (Exception ex) when (ex.Is<System.Security.SecurityException>() || ex.Is<SelneTro.Common.Exceptions.SecurityException>())
                {
                    request.SetState(ContextState.Served, HttpStatusCode.Forbidden);
                }
                catch (Exception e)
                {
                    _systemLog.Warn("Unanticipated exception", e);
                    // Execution pauses in the debugger only when one is attached; otherwise the
                    // exception is just logged and answered with 500.
                    if (System.Diagnostics.Debugger.IsAttached)
                    {
                        System.Diagnostics.Debugger.Break();
                    }
                    request.SetState(ContextState.Served, HttpStatusCode.InternalServerError, exception: e);
                }
            }
            catch (Exception e)
            {
                request.SetState(ContextState.FailedToServe, exception: e);
                _systemLog.Error("Error when handling request", e);
            }
            return request;
        }
        
        /// <summary>
        /// Both steps must succeed. If extraction fails, the validator is not called; if validation
        /// runs, its out values replace the ones from extraction.
        /// </summary>
        private bool HasValidClientCertificate(IHttpListenerRequestContext request, out string error,
                                               out Exception exception)
        {
            error = null;
            exception = null;
            X509Certificate2 certificate;
            if (TryGetValidCertificate(request, out certificate, out error, out exception) &&
                _selneTroClientCertValidator.ValidateCertificate(certificate, out error, out exception))
            {
                return true;
            }

            if (exception != null)
            {
                _systemLog.Error("Client certificate error", exception);
            }

            return false;
        }

        /// <summary>
        /// Any exception from extraction is turned into false with a fixed message. A certificate
        /// returned without an exception, even a null one, counts as success and is passed on to
        /// the validator.
        /// </summary>
        private bool TryGetValidCertificate(IHttpListenerRequestContext request,
                                            out X509Certificate2 certificate, out string sslError,
                                            out Exception sslException)
        {
            try
            {
                sslError = null;
                sslException = null;
                certificate = request.GetClientCertificate();
                return true;
            }
            catch (Exception e)
            {
                sslError = "Could not extract client certificate from request";
                sslException = e;
                certificate = null;
                _systemLog.Error("Error when extracting client certificate", sslException);
                return false;
            }
        }

        /// <summary>
        /// Disposes the recorder that the provider returned at construction.
        /// </summary>
        public void Dispose()
        {
            _recorder?.Dispose();
        }
    }
}
