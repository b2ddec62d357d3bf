/*
 * Publishes the REST methods of registered types over HTTP and turns each request into a reflected
 * method call plus an HTTP response. Activate reads the route mappings, builds parsed methods from
 * their RESTMethodAttribute markers, then creates and starts a connection handler whose request
 * handlers all call back into HandleRequest. HandleRequest opens a child lifetime scope, sets the
 * call context, picks the one matching parsed method, builds the arguments, invokes the method
 * (waiting on tasks) and writes the result through a serializer, a stream, a RestResponse or a
 * file. Failures are unwrapped and passed through an ordered chain of typed exception handlers
 * that choose the status code and body. The engine-wide _exceptionQueue links that chain to
 * earlier requests, and Deactivate stops the handler and clears the parsed state so Activate can
 * run again.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Web;
using Autofac;
using Autofac.Core;

using Newtonsoft.Json;
using SelneTro.Common.Communication.REST.Client;
using SelneTro.Common.Communication.REST.Server.Monitoring;
using SelneTro.Common.Communication.Server;
using SelneTro.Common.Exceptions;
using SelneTro.Common.Logging;
using SelneTro.Common.Localization;
using SelneTro.Common.Serialization;
using SelneTro.Common.Serialization.ContractResolver;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.ExtendedFramework.Reflection;
using SelneTro.IO;
using SelneTro.Logging;


namespace SelneTro.Common.Communication.REST.Server
{
    public partial class RESTEngine : IRESTEngine
    {
        /// <summary>
        /// Default for the flag handed to _requestHandlerProvider for the root-path entry only; it
        /// is read through the virtual RequireXrfKeyValidationForRootPath so a subclass can change
        /// it.
        /// </summary>
        private const bool REQUIRE_XRF_KEY_VALIDATION_FOR_ROOT_PATH = true;

        /// <summary>
        /// Checks and normalizes the root path and port and wires the collaborators; nothing
        /// listens yet, so Running starts false until Activate.
        /// </summary>
        public RESTEngine(
            ILifetimeScope lifetimeScope,
            string serverRootPath,
            int port,
            string connectionName,
            bool useSsl,
            IHttpConnectionHandlerFactory httpConnectionHandlerFactory,
            IContractResolverFactory contractResolverFactory,
            IQSLogManager logManager,
            IFileSystem fileSystem,
            IMultipartFormdataParser multipartParser,
            Func<HttpConnectionHandler.HandleRequest, bool, IRequestHandler> requestHandlerProvider,
            IRESTEngineGlobalParameters globalParameters,
            string temporaryPath = "", 
            bool supportEmptyRoot = false)
        {
            // A null root path is always rejected, while an empty one passes only with
            // supportEmptyRoot; for example "" with supportEmptyRoot true continues and becomes
            // "/" two steps later.
            if (((!supportEmptyRoot) && string.IsNullOrEmpty(serverRootPath)) || serverRootPath == null)
            {
                throw new EmptyServerRootPathNotSupportedException();
            }
            // An ordinal check that adds a leading slash, so "api" becomes "/api" while "/api" is
            // left unchanged.
            if (!serverRootPath.StartsWith("/", StringComparison.Ordinal))
            {
                serverRootPath = "/" + serverRootPath;
            }

            // Only ports 1 through 65535 inclusive are accepted; 0 or 65536 throws.
            if (port < 1 || port > 65535)
            {
                throw new InvalidPortNumberException();
            }

            // An empty temporary path falls back to the system temp directory, which is then
            // passed to RESTParser.
            if (string.IsNullOrEmpty(temporaryPath))
            {
                temporaryPath = Path.GetTempPath();
            }

            // Configuration holds the routes, the parsed methods and the optional method limiter
            // used throughout the rest of the engine.
            Configuration = new RESTEngineConfiguration(serverRootPath, port, connectionName, useSsl);
            this.Running = false;

            this._lifetimeScope = lifetimeScope;
            this._httpConnectionHandlerFactory = httpConnectionHandlerFactory;
            this._contractResolverFactory = contractResolverFactory;
            this._requestHandlerProvider = requestHandlerProvider;
            this._globalParameters = globalParameters;
            this._systemLog = logManager.GetLogger(Facility.WebSocket, GetType());
            this._restLogEngine = new RESTLogEngine(logManager);
            this._exceptionQueue = new ConcurrentQueue<BackendException>();

            // The parser gets this engine as well as the temporary path, file system and multipart
            // parser it needs to read request bodies.
            this._restParser = new RESTParser(globalParameters, this, temporaryPath, fileSystem, multipartParser);


        }

        /// <summary>
        /// Convenience overload with SSL on, the default temporary path and no support for an empty
        /// root path.
        /// </summary>
        public RESTEngine(ILifetimeScope lifetimeScope, string serverRootPath, int port, string connectionName, IHttpConnectionHandlerFactory httpConnectionHandlerFactory, IContractResolverFactory contractResolverFactory, IQSLogManager logManager, IFileSystem fileSystem, IMultipartFormdataParser multipartParser, Func<HttpConnectionHandler.HandleRequest, bool, IRequestHandler> requestHandlerProvider, IRESTEngineGlobalParameters globalParameters)
            : this(lifetimeScope, serverRootPath, port, connectionName, true, httpConnectionHandlerFactory, contractResolverFactory, logManager, fileSystem, multipartParser, requestHandlerProvider, globalParameters, "", false)
        {}

        public bool Running { get; private set; }

        public RESTEngineConfiguration Configuration { get; }

        protected virtual bool RequireXrfKeyValidationForRootPath => REQUIRE_XRF_KEY_VALIDATION_FOR_ROOT_PATH;


        /// <summary>
        /// Does nothing if the engine is already running, and it holds _activationLock so it cannot
        /// interleave with Deactivate. Routes are locked before ParseMethods reads their mappings,
        /// and the connection handler is created only after parsing and validation succeed.
        /// </summary>
        public void Activate(int workerThreadsMultiplier = 1, bool usePerformanceCounters = false, bool useResponseDuplication = false)
        {
            lock (_activationLock)
            {
                if (Running)
                {
                    return;
                }

                Configuration.Routes.Lock();
                ParseMethods();

                    var scheme = Configuration.UseSSL ? "https" : "http";

                    var rootwithslash = Configuration.ServerRootPath.TrimEnd('/') + "/";

                    // The root path key is the configured path without a forced trailing slash. It
                    // alone gets RequireXrfKeyValidationForRootPath, and the four sub-paths under
                    // rootwithslash get false. Every entry routes to the same HandleRequest.
                    this._connectionHandler = this._httpConnectionHandlerFactory.Create(Configuration.ConnectionName, "REST", scheme + "://+:" + Configuration.ListenerPort.AsInvariant() + rootwithslash, new Dictionary<string, IRequestHandler>
                                                {
                                                    { Configuration.ServerRootPath, this._requestHandlerProvider.Invoke(this.HandleRequest, RequireXrfKeyValidationForRootPath) },
                                                    { rootwithslash + "ie9/", this._requestHandlerProvider.Invoke(this.HandleRequest, false) },
                                                    { rootwithslash + "download/app", this._requestHandlerProvider.Invoke(this.HandleRequest, false)},
                                                    { rootwithslash + "download/samlmetadata", this._requestHandlerProvider.Invoke(this.HandleRequest, false)},
                                                    { rootwithslash + "download/reloadtask", this._requestHandlerProvider.Invoke(this.HandleRequest, false)}
                                                }, workerThreadsMultiplier, usePerformanceCounters, useResponseDuplication);


                // Running is set only after Start returns, so a Start that throws leaves Running
                // false.
                this._connectionHandler.Start();
                Running = true;
            }
        }

        /// <summary>
        /// Mirrors Activate under the same lock and returns at once when not running. The handler
        /// is stopped, disposed and nulled so a later Activate creates a new one. ParsedMethods is
        /// unlocked before it is cleared, which matches ParseMethods adding methods first and
        /// locking afterwards.
        /// </summary>
        public void Deactivate()
        {
            lock (_activationLock)
            {
            if (!Running)
            {
                return;
            }

                if (this._connectionHandler != null)
                {
                    this._connectionHandler.Stop();
                    this._connectionHandler.Dispose();
                    this._connectionHandler = null;    
                }

            Configuration.ClearRoutes();
            Configuration.ParsedMethods.Locked = false;
            Configuration.ClearParsedMethods();
            Running = false;
        }
        }

        /// <summary>
        /// Tries every candidate returned by Lookup through _restParser.ParseRequest and keeps
        /// those that match. The result must be exactly one match; if none match, the collected
        /// error texts pick between not found and bad request.
        /// </summary>
        private ParsedRequest GetParsedRequest(IHttpListenerRequestWrapper request, IHttpRecording httpRecording, IObjectCreator objectCreator)
        {
            var parsedMethods = Configuration.ParsedMethods.Lookup(request, Configuration.ServerRootPath);
            var matches = new List<ParsedRequest>();
            
            // Error texts from failed candidates are concatenated with no separator, so two
            // failures "A" and "B" give "AB".
            string parseError = string.Empty;
            
            parsedMethods.ForEach(parsedMethod =>
            {
                var parsedRequest = this._restParser.ParseRequest(request, httpRecording, objectCreator, parsedMethod);
                if (parsedRequest.Match)
                {
                    matches.Add(parsedRequest);
                }
                else
                {
                    parseError += parsedRequest.ErrorMsg;
                }
            });

            // No match with no error text means no candidate was close (404 through
            // HandleBackendException); no match with error text means a candidate was found but
            // the request did not parse (400 with that text).
            if (HasNoMatches(matches))
            {
                if (string.IsNullOrEmpty(parseError))
                {
                    throw BackendException.NotFound(() => "No matching endpoint found");
                }
                throw BackendException.BadRequest(() => parseError);
            }
            // Two candidates that both parse cannot be told apart, so the request is rejected
            // rather than one being picked.
            if (HasMultipleMatches(matches))
            {
                throw BackendException.BadRequest(() => "Multiple matching endpoints found");
            }

            var match = matches.First();
            // Recording values are added only when a recording object is present.
            httpRecording.IfNotNull(recording =>
            {
                recording.AddCustomValue("REST|Id", match.ParsedMethod.ID);
                recording.AddCustomValue("REST|URI Template", CombinePath(Configuration.ServerRootPath, match.ParsedMethod.RootPath, match.ParsedMethod.URITemplate));
                recording.AddCustomValue("REST|Method Full Name", match.ParsedMethod.MethodFullName);
                recording.AddCustomValue("REST|Request Body Is File", match.ParsedMethod.BodyIsFile);
                recording.AddCustomValue("REST|Response Body Is File", match.ParsedMethod.ResponseIsFile);
                recording.AddCustomValue("REST|Is Public", match.ParsedMethod.IsPublic);
            });

            // With no limiter the null-conditional gives null, which is not false, so the method
            // stays available; only an explicit false blocks it. A blocked method answers with the
            // same not-found error as a missing one, and only the recording tells the two apart.
            if (Configuration.MethodLimiter?.IsMethodAvailable(match) == false)
            {
                httpRecording.IfNotNull(recording =>
                {
                    recording.AddCustomValue("Record Info", Format.AsInvariant($"Matched REST method was unavailable due to method limiter"));
                });
                throw BackendException.NotFound(() => "No matching endpoint found");
            }
            
            return match;
        }
    
        private static bool HasNoMatches(ICollection matches)
        {
            return matches.Count == 0;
        }

        private static bool HasMultipleMatches(ICollection matches)
        {
            return matches.Count > 1;
        }

        /// <summary>
        /// Builds one argument per declared parameter, in declaration order. Any parameter whose
        /// type accepts IHttpListenerRequestWrapper gets the raw request. Others get their parsed
        /// value, or Missing.Value when none was parsed, which MethodBase.Invoke replaces with the
        /// default of an optional parameter.
        /// </summary>
        private static object[] GetParameters(ParsedRequest parsedRequest, IHttpListenerRequestWrapper httpRequest)
        {
            object value;
            return (from parameter in parsedRequest.Method.GetParameters()
                    select typeof(IHttpListenerRequestWrapper).IsAssignableFrom(parameter.ParameterType)
                        ? httpRequest
                        : (parsedRequest.ParameterValues.TryGetValue(parameter, out value) ? value : Missing.Value)).ToArray();
        }

        /// <summary>
        /// Streams a file produced by the method and then deletes it. A zero-length file throws a
        /// plain Exception, which HandleUnknownException answers with 500. The delete runs after
        /// the using block so the stream is already closed. It is reached only if the write
        /// succeeded, and a failed delete is ignored.
        /// </summary>
        private static void WriteFileToHttpResponse(IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse, IHttpRecording httpRecording, FileDownloadInfo fileDownloadInfo)
        {
            using (var fileStream = new FileStream(fileDownloadInfo.ServerFilePath, FileMode.Open))
            {
                if(fileStream.Length <= 0)
                    throw new Exception("File error");

                httpRecording.IfNotNull(recording =>
                {
                    recording.AddCustomValue("Record Info", Format.AsInvariant($"Response body was read from a file, streamed from '{fileDownloadInfo.ServerFilePath}'"));
                });

                httpResponse.Headers["Content-Disposition"] = fileDownloadInfo.GetContentDisposition();
                httpResponse.ContentLength64 = fileStream.Length;
                httpResponse.ContentType = fileDownloadInfo.ContentType;
                HttpConnectionHandler.WriteResponse(httpRequest, httpResponse, httpRecording, fileStream);
            }

            try
            {
                File.Delete(fileDownloadInfo.ServerFilePath);
            }
            catch
            {
                // ignored
            }
        }
        
        /// <summary>
        /// Chooses the response content type, then writes the value through a serializer, as a raw
        /// stream, as a RestResponse or as a fixed 500 text.
        /// </summary>
        private void WriteToHttpResponse(IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse, IHttpRecording httpRecording, ParsedRequest parsedRequest, ICallContext callContext, object returnValue)
        {
            var restHeader = parsedRequest.ParsedMethod.ResponseContentType;

            IEnumerable<string> acceptTypes;
            if (!string.IsNullOrEmpty(restHeader))
            {
                // The method's declared content type goes first, ahead of the Accept values
                // ordered by quality factor, and Union drops repeats. For example, "text/csv" with
                // Accept "application/json, text/csv" gives ["text/csv", "application/json"].
                acceptTypes = new[] { restHeader }.Union(HttpConnectionHandler.GetHeaderValuesByQualityFactor(httpRequest.Headers, "Accept"));
            }
            else
            {
                acceptTypes = HttpConnectionHandler.GetHeaderValuesByQualityFactor(httpRequest.Headers, "Accept");
            }

            // Throws ContentTypeNotSupportedException for the Accept header when nothing fits,
            // which HandleException turns into 406.
            var acceptsContentType = GetSupportedAcceptContentType(httpRequest, parsedRequest.Method.ReturnType, acceptTypes);

            httpResponse.ContentType = acceptsContentType;


            if (ContentTypeSerializers.ContentTypeIsSupported(acceptsContentType))
            {
                var serializer = ContentTypeSerializers.GetSerializerByContentType(acceptsContentType);

                // Service-account callers get their serialization context flag set on the value
                // before serialization, so the contract resolver can act on it.
                if (callContext.IsServiceAccount())
                {
                    returnValue.SetSerializationContext(SerializationContextFlags.ServiceAccount);
                }

                // A Task<T> method's result is serialized as a T, so a value type is wrapped as for
                // a method that returns T.
                var returnType = typeof(Task).IsAssignableFrom(parsedRequest.Method.ReturnType) && parsedRequest.Method.ReturnType.IsGenericType ? parsedRequest.Method.ReturnType.GetGenericArguments()[0] : parsedRequest.Method.ReturnType;
                // The contract resolver is created per parsed request and passed to the serializer
                // together with the unwrapped return type.
                var response = serializer.Serialize(returnValue, returnType, this._contractResolverFactory.Create(parsedRequest));
                HttpConnectionHandler.WriteResponse(httpRequest, httpResponse, httpRecording, response);
            }

            else if (typeof (Stream).IsAssignableFrom(parsedRequest.Method.ReturnType))
            {
                HttpConnectionHandler.WriteResponse(httpRequest, httpResponse, httpRecording, (Stream) returnValue);
            }
            else if (typeof (RestResponse).IsAssignableFrom(parsedRequest.Method.ReturnType))
            {
                // Copies the RestResponse headers onto the response, adding absent ones and
                // overwriting present ones. The length is then taken from its stream and the
                // content type is set to octet-stream.
                var restResponse = (RestResponse) returnValue;

                foreach (var key in restResponse.Headers.AllKeys)
                {
                    if (httpResponse.Headers[key] == null)
                    {
                        httpResponse.Headers.Add(key, restResponse.Headers[key]);
                    }
                    else
                    {
                        httpResponse.Headers[key] = restResponse.Headers[key];
                    }
                }

                httpResponse.ContentLength64 = restResponse.ResponseStream.Length;
                httpResponse.ContentType = "application/octet-stream";

                HttpConnectionHandler.WriteResponse(httpRequest, httpResponse, httpRecording, restResponse.ResponseStream);
            }
            else
            {
                // Fallback when the value is neither serializable, a Stream nor a RestResponse: a
                // 500 plain message, a warning with the raw URL, and a debug assertion.
                httpResponse.StatusCode = 500;
                HttpConnectionHandler.WriteResponse(httpRequest, httpResponse, httpRecording, "Unable to provide a response");
                this._systemLog.WarnFormat("Unable to provide a response to request: {0}", httpRequest.RawUrl);
                DebugUtil.Assert(false, "Not able to handle REST request in a controlled fashion. If you break here, the situation must be analyzed and handled!");
            }
        }

        /// <summary>
        /// Used only by HandleUnknownException and keyed by exact runtime type. ArgumentException
        /// maps to 400, but ArgumentNullException is not a key and gets 500.
        /// </summary>
        private static readonly IDictionary<Type, HttpStatusCode> _exceptionStatusCodeMap = new Dictionary<Type, HttpStatusCode>
        {
            { typeof(System.Security.SecurityException), HttpStatusCode.Forbidden },
            { typeof(ArgumentException), HttpStatusCode.BadRequest },
            { typeof(JsonReaderException), HttpStatusCode.BadRequest },
            { typeof(ServerException), HttpStatusCode.InternalServerError }
        };

        /// <summary>
        /// Case-insensitive substring test for the markers LOCERR_HTTP_400 through LOCERR_HTTP_417.
        /// Because it tests substrings, "locerr_http_404: not found" and "LOCERR_HTTP_4001" both
        /// match, while "LOCERR_HTTP_418" does not.
        /// </summary>
        private static bool HasLocerrHttpCode(string s)
        {
            return s.ToUpperInvariant().Contains("LOCERR_HTTP_400")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_401")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_402")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_403")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_404")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_405")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_405")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_406")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_407")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_408")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_409")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_410")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_411")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_412")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_413")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_414")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_415")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_416")
                || s.ToUpperInvariant().Contains("LOCERR_HTTP_417");
        }

        /// <summary>
        /// Processes one request inside its own child lifetime scope, which is disposed at the end.
        /// The first try runs the call and keeps any exception, the second turns it into a
        /// response, and the finally logs the request in every case. A performance session exists
        /// only when debug logging is on.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily", Justification = "Multiple casts are necessary to dispose returnValue correctly")]
        private void HandleRequest(IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse, IHttpRecording httpRecording)
        {
            using (var requestLifetimeScope = this._lifetimeScope.BeginLifetimeScope())
            {
                IRestPerformanceSession restPerformanceSession = null;
                if (this._systemLog.IsDebugEnabled)
                {
                    restPerformanceSession = requestLifetimeScope.Resolve<IRestPerformanceSession>();
                    restPerformanceSession.Start(httpRequest);
                }

                Exception exception = null;
                object returnValue = null;
                ParsedRequest parsedRequest = null;
                var restMethodCalled = false;

                ICallContext callContext = null;
                try
                {
                     // The call context is set before matching, so the request log has the caller
                     // even when matching fails. If this call throws, callContext stays null and
                     // is resolved again in the final finally.
                     callContext = this.SetCallContext(requestLifetimeScope, httpRequest);
                    // The IObjectCreator comes from the request scope, so objects built while
                    // binding parameters belong to this request.
                    parsedRequest = this.GetParsedRequest(httpRequest, httpRecording, requestLifetimeScope.Resolve<IObjectCreator>());

                    if (restPerformanceSession != null)
                    {
                        restPerformanceSession.ParsedMethod = parsedRequest.ParsedMethod;
                    }

                    // Runs after matching because the log line includes the matched method ID.
                    this.HandleApiLogContext(httpRequest, parsedRequest);



                    var parameterArray = GetParameters(parsedRequest, httpRequest);
                    try
                    {

                            // Task-returning methods are waited on synchronously. The result of a
                            // Task<T> becomes returnValue; a plain Task leaves it null and the
                            // response is written as for a null value. A fault in the task arrives
                            // wrapped in an AggregateException, which HandleException unwraps.
                            if (typeof(Task).IsAssignableFrom(parsedRequest.Method.ReturnType))
                            {
                                var task = (Task)GetReturnValue(parsedRequest, requestLifetimeScope, parameterArray);
                                task.Wait();
                                returnValue = parsedRequest.Method.ReturnType.GetProperty("Result")?.GetValue(task);
                            }
                            else
                            {
                                returnValue = GetReturnValue(parsedRequest, requestLifetimeScope, parameterArray);  
                            }

                        // Set only after the method returned without throwing. An exception from
                        // the method itself therefore arrives with false, and a failure while
                        // writing the response arrives with true.
                        restMethodCalled = true;

                        // Void methods answer 204 with no body. A plain Task method is not void
                        // and goes to the else branch with a null value.
                        if (parsedRequest.Method.ReturnType == typeof(void))
                        {
                            httpResponse.StatusCode = (int)HttpStatusCode.NoContent;
                        }
                        else
                        {
                            // A POST that returns something answers 201, and any other method
                            // keeps the default status. The verb is compared by name, ignoring
                            // case.
                            if (httpRequest.HttpMethod.Equals(HTTPMethod.Post.ToString(), StringComparison.CurrentCultureIgnoreCase))
                            {
                                httpResponse.StatusCode = (int)HttpStatusCode.Created;
                            }

                            // For file responses the method must return a FileDownloadInfo, and
                            // the cast throws if it does not.
                            if (parsedRequest.ResponseIsFile)
                            {
                                WriteFileToHttpResponse(httpRequest, httpResponse, httpRecording, (FileDownloadInfo) returnValue);
                            }
                            else
                            {
                                WriteToHttpResponse(httpRequest, httpResponse, httpRecording, parsedRequest, callContext, returnValue);
                            }
                        }
                        // Only the success path closes the output stream here.
                        httpResponse.OutputStream.Close();
                    }
                    finally
                    {
                        // Cleans up returned streams even when writing failed. A Stream is
                        // disposed, and a RestResponse has its stream disposed and its headers
                        // cleared.
                        if (typeof(Stream).IsAssignableFrom(parsedRequest.Method.ReturnType))
                        {
                            (returnValue as Stream)?.Dispose();
                        }

                        if (typeof(RestResponse).IsAssignableFrom(parsedRequest.Method.ReturnType) && returnValue != null)
                        {
                            ((RestResponse) returnValue).ResponseStream.Dispose();
                            ((RestResponse) returnValue).Headers.Clear();

                        }
                    }
                }
                catch(Exception ex)
                {
                    exception = ex;
                }

                try
                {
                    // A BackendException found directly inside the caught exception is queued, as
                    // when the invoked method throws it and reflection wraps it in
                    // TargetInvocationException.
                    if (exception != null)
                    {
                        var e = exception.InnerException as BackendException;

                        if (e != null)
                        {
                            this._exceptionQueue.Enqueue(e);
                        }

                        // Trims the queue down to one entry by dropping the oldest. With [A]
                        // queued and B added, A is removed and [B] remains. The queue belongs to
                        // the engine, so an entry left by one request can be consumed by
                        // HandleServerException for a later one.
                        while (this._exceptionQueue.Count >= 2)
                        {
                            _exceptionQueue.TryDequeue(out e);
                        }

                        // restMethodCalled tells the handlers whether the failure came before or
                        // after the method finished.
                        HandleException(exception, restMethodCalled, httpRequest, httpResponse, httpRecording);
                    }
                }
                finally
                {
                    // The call context is resolved again if SetCallContext failed, because both
                    // the request log and the performance session read it.
                    callContext = callContext ?? requestLifetimeScope.Resolve<ICallContext>();
                    // Outputting the request need to happen regardless of exceptions and no exceptions
                    this._restLogEngine.LogHandledRequest(parsedRequest, callContext, httpRequest, httpResponse, exception);
                    if (restPerformanceSession != null)
                    {
                        restPerformanceSession.End(httpResponse, callContext.TraceValue.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Writes an error body with a status code; a null content type is passed through unchanged
        /// to the response.
        /// </summary>
        private delegate void ResponseHandler(string response, HttpStatusCode statusCode, string contentType = null);
        /// <summary>
        /// Signature shared by the typed error handlers. The culture is resolved lazily, ex can be
        /// replaced to hand a different exception to later handlers, and the response is written
        /// only through responseHandler.
        /// </summary>
        private delegate void ExceptionHandler<in T>(T exception, Func<CultureInfo> cultureInfoProvider, bool restMethodCalled, ref Exception ex, ResponseHandler responseHandler) where T : Exception;

        /// <summary>
        /// First unwraps reflection and task wrappers: TargetInvocationException wrapping
        /// AggregateException wrapping BackendException ends at the BackendException. Handlers then
        /// run in a fixed order and the first that writes a response stops the chain. A handler may
        /// swap ex, so a JsonSerializationException holding an InvalidCastException falls through
        /// to the unknown handler and gets 500, while one holding an ArgumentException gets 400.
        /// </summary>
        private void HandleException(Exception ex, bool restMethodCalled, IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse, IHttpRecording httpRecording)
        {
            var origEx = ex;

            while (ex is System.Reflection.TargetInvocationException || ex is System.AggregateException)
            {
                ex = ex.InnerException;
            }

            if (HandleException<ContentTypeNotSupportedException>(ref ex, restMethodCalled, httpRequest, httpResponse, httpRecording, HandleContentTypeNotSupportedException))
            {
                return;
            }

            if (HandleException<BackendException>(ref ex, restMethodCalled, httpRequest, httpResponse, httpRecording, HandleBackendException))
            {
                return;
            }

            if (HandleException<WebException>(ref ex, restMethodCalled, httpRequest, httpResponse, httpRecording, HandleWebException))
            {
                return;
            }

            if (HandleException<JsonSerializationException>(ref ex, restMethodCalled, httpRequest, httpResponse, httpRecording, HandleJsonSerializationException))
            {
                return;
            }

            if (HandleException<ServerException>(ref ex, restMethodCalled, httpRequest, httpResponse, httpRecording, HandleServerException))
            {
                return;
            }

            // Unwrapping ends at null when a wrapper has no inner exception, so the original
            // exception is used instead.
            ex = ex ?? origEx;

            // Every exception is an Exception, so this last handler always writes a response.
            HandleException<Exception>(ref ex, restMethodCalled, httpRequest, httpResponse, httpRecording, HandleUnknownException);
        }

        /// <summary>
        /// Runs the handler when ex is a T. True once the handler wrote a response; a handler that
        /// writes none (and may replace ex) leaves the exception to the next one.
        /// </summary>
        private bool HandleException<T>(ref Exception ex, bool restMethodCalled, IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse, IHttpRecording httpRecording, ExceptionHandler<T> exceptionHandler) where T : Exception
        {
            if (!(ex is T exception))
            {
                return false;
            }

            // Set only inside the response callback, so a handler that returns without calling it
            // reports not handled.
            var handled = false;
            exceptionHandler(exception, () => httpRequest.GetCultureInfo(), restMethodCalled, ref ex, (response, statusCode, contentType) =>
            {
                handled = true;
                // Called from this lambda, the caller name is HandleException, giving for example
                // "[RESTEngine.HandleException] Caught System.ArgumentException after REST method
                // was called".
                this._systemLog.Debug(GetExceptionLogMessage(exception, restMethodCalled), exception);
                httpResponse.StatusCode = (int)statusCode;
                httpResponse.ContentType = contentType;
                HttpConnectionHandler.WriteResponse(httpRequest, httpResponse, httpRecording, response);
            });
            return handled;
        }

        /// <summary>
        /// A failure on the Accept side gives 406 Not Acceptable, and any other content type header
        /// gives 415 Unsupported Media Type.
        /// </summary>
        private static void HandleContentTypeNotSupportedException(ContentTypeNotSupportedException exception, Func<CultureInfo> cultureInfoProvider, bool restMethodCalled, ref Exception ex, ResponseHandler responseHandler)
        {
            responseHandler.Invoke(exception.Message, exception.ContentTypeHeader == ContentTypeHeader.Accept ? HttpStatusCode.NotAcceptable : HttpStatusCode.UnsupportedMediaType);
        }

        /// <summary>
        /// The body is localized with the request culture, and the status code and content type
        /// both come from the exception.
        /// </summary>
        private static void HandleBackendException(BackendException exception, Func<CultureInfo> cultureInfoProvider, bool restMethodCalled, ref Exception ex, ResponseHandler responseHandler)
        {
            var response = exception.AsResponse(cultureInfoProvider.Invoke());
            responseHandler.Invoke(response, exception.StatusCode, exception.ResponseContentType);
        }

        /// <summary>
        /// Takes the status from an attached HttpWebResponse. Otherwise it parses
        /// Data["StatusCode"] as an integer, falling back to 500. Data "503" gives 503, and "abc"
        /// or a missing entry gives 500.
        /// </summary>
        private static void HandleWebException(WebException exception, Func<CultureInfo> cultureInfoProvider, bool restMethodCalled, ref Exception ex, ResponseHandler responseHandler)
        {

            HttpStatusCode statusCode;
            var httpWebResponse = exception.Response as HttpWebResponse;
            if (httpWebResponse != null)
            {
                statusCode = httpWebResponse.StatusCode;
            }
            else
            {
                var exMessage = exception.Data["StatusCode"]?.ToString();

                statusCode = exMessage != null && int.TryParse(exMessage, out var val)
                    ? (HttpStatusCode)val
                    : HttpStatusCode.InternalServerError;
            }

            responseHandler.Invoke(exception.Message, statusCode);
        }

        private static void HandleJsonSerializationException(JsonSerializationException exception, Func<CultureInfo> cultureInfoProvider, bool restMethodCalled, ref Exception ex, ResponseHandler responseHandler)
        {
            // For some reason caused by a bad request the InnerException holds the real exception. Handle these cases in a designated fashion

            // a string serialized as a datetime will cause this InvalidCastException.
            if (exception.InnerException is InvalidCastException || exception.InnerException is ArgumentException)
            {
                // Swaps in the inner exception and writes nothing, so dispatch continues and the
                // unknown handler answers with the inner exception's message.
                ex = exception.InnerException;
                return;
            }

            // After the method ran, the failure came from writing the response (500); before it
            // ran, it came from reading the request (400).
            responseHandler.Invoke(exception.Message, restMethodCalled
                ? HttpStatusCode.InternalServerError
                : HttpStatusCode.BadRequest);
        }

        /// <summary>
        /// Writes a response only when all of these hold: the queue is not empty, some message in
        /// the exception chain carries a LOCERR_HTTP_4xx marker, an entry can be dequeued, and that
        /// entry is localizable. Otherwise it writes nothing and the unknown handler answers with
        /// 500 and the server message. For example, a chain containing "LOCERR_HTTP_403" plus a
        /// queued localizable BackendException gives 500 with "@" followed by the localized text.
        /// </summary>
        private void HandleServerException(ServerException exception, Func<CultureInfo> cultureInfoProvider, bool restMethodCalled, ref Exception ex, ResponseHandler responseHandler)
        {
            if (this._exceptionQueue.IsEmpty)
            {
                return;
            }

            Exception innerException = exception;
            while (innerException != null)
            {
                if (HasLocerrHttpCode(innerException.Message))
                {
                    break;
                }
                innerException = innerException.InnerException;
            }
            if (innerException == null)
            {
                return;
            }

            // Dequeuing consumes the entry, so each queued exception can supply at most one such
            // response.
            if (!this._exceptionQueue.TryDequeue(out var hostException))
            {
                return;
            }

            if (!hostException.IsLocalizable)
            {
                return;
            }

            var message = "@" + hostException.GetLocalizedMessage(cultureInfoProvider.Invoke());
            responseHandler.Invoke(message, HttpStatusCode.InternalServerError);
        }

        private void HandleUnknownException(Exception exception, Func<CultureInfo> cultureInfoProvider, bool restMethodCalled, ref Exception ex, ResponseHandler responseHandler)
        {
            // Exact-type lookup in _exceptionStatusCodeMap with 500 as the default. The exception
            // message becomes the body.
            var statusCode = _exceptionStatusCodeMap.TryGetValue(exception.GetType(), out var status) ? status : HttpStatusCode.InternalServerError;
            responseHandler.Invoke(exception.Message, statusCode);
        }

        private static string GetExceptionLogMessage(Exception ex, bool restMethodCalled, [CallerMemberName] string sourceMethod = null)
        {
            return Format.AsInvariant($"[{nameof(RESTEngine)}.{sourceMethod}] Caught {ex.GetType().FullName}") +
                   (restMethodCalled ? " after REST method was called" : string.Empty);
        }

        /// <summary>
        /// Writes one info line per request, but only when the global setting allows it, info
        /// logging is on and the request carries the log context header. That header's value leads
        /// the line, followed by the verb, the URL-decoded path and query, the headers and the
        /// matched method ID.
        /// </summary>
        private void HandleApiLogContext(IHttpListenerRequestWrapper httpRequest, ParsedRequest parsedRequest)
        {
            if (this._globalParameters.EnableApiLogContext == false)
            {
                return;
            }

            if (!this._systemLog.IsInfoEnabled)
            {
                return;
            }

            var traceValue = httpRequest.Headers["X-Garvovex-ApiLogContext"];
            if (traceValue == null)
            {
                return;
            }

            var httpMethod = httpRequest.HttpMethod;
            var pathAndQuery = HttpUtility.UrlDecode(httpRequest.Url.PathAndQuery);
            // Every request header is written to the info log as name=value pairs joined with "|".
            // Authorization and cookie values are masked.
            var allHeaders = string.Join("|", httpRequest.Headers.AllKeys.Select(header => Format.AsInvariant($"{header}={(IsSensitiveHeader(header) ? "***" : httpRequest.Headers[header])}")));

            this._systemLog.Info(Format.AsInvariant($"¤¤¤ {traceValue}: {httpMethod} {pathAndQuery} [{allHeaders}] ID={parsedRequest.ParsedMethod.ID}"));
        }

        /// <summary>
        /// Header names are compared ignoring case, so "cookie" is masked as "***" just like
        /// "Cookie".
        /// </summary>
        private static bool IsSensitiveHeader(string header)
        {
            return string.Equals(header, "Authorization", StringComparison.OrdinalIgnoreCase)
                || string.Equals(header, "Proxy-Authorization", StringComparison.OrdinalIgnoreCase)
                || string.Equals(header, "Cookie", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// For an interface resource the implementation is resolved from the request scope, and the
        /// interface map finds the implementing method, which is recorded on InvokedTargetMethod.
        /// The call itself is still made through the interface MethodInfo on that instance. For
        /// other types ParseMethods only collects public static methods, so they are invoked with a
        /// null instance.
        /// </summary>
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "parameterArray")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "parsedRequest")]
        [SuppressMessage("Microsoft.Usage", "CA1801:ReviewUnusedParameters", MessageId = "requestLifetimeScope")]
        private static object GetReturnValue(ParsedRequest parsedRequest, ILifetimeScope requestLifetimeScope, object[] parameterArray)
        {
            // INVOKE CALL, the actual reason for this entire library
            object instance = null;
            if (parsedRequest.ParsedMethod.ResourceType.IsInterface)
            {
                instance = requestLifetimeScope.Resolve(parsedRequest.ParsedMethod.ResourceType);

                // Attempt to get the right target method for this interface
                var map = instance.GetType().GetInterfaceMap(parsedRequest.ParsedMethod.ResourceType);
                var index = Array.IndexOf(map.InterfaceMethods, parsedRequest.Method);
                var targetMethod = map.TargetMethods[index];
                parsedRequest.InvokedTargetMethod = targetMethod;
            }
            else
            {
                parsedRequest.InvokedTargetMethod = parsedRequest.Method;
            }

            return parsedRequest.Method.Invoke(instance, parameterArray);
        }

        /// <summary>
        /// The initializer runs with the request before ICallContext is resolved from the same
        /// scope. Each request gets a fresh GUID as its trace repository value, which later ends
        /// the performance session.
        /// </summary>
        private ICallContext SetCallContext(ILifetimeScope requestLifetimeScope, IHttpListenerRequestWrapper httpRequest)
        {
            requestLifetimeScope.Resolve<ICallContextInitializer>().Initialize(httpRequest);
            var callContext = requestLifetimeScope.Resolve<ICallContext>();
            callContext.TraceValue.Repository = Guid.NewGuid().ToString();

            if (this._systemLog.IsDebugEnabled)
            {
                this._systemLog.DebugFormat(new LogData(callContext.ProxySession), "User {0}\\{1} called {2} on {3}", callContext.UserDirectory, callContext.UserId, httpRequest.HttpMethod, httpRequest.RawUrl);
            }

            return callContext;
        }

        private static string GetSupportedAcceptContentType(IHttpListenerRequestWrapper request, Type type, IEnumerable<string> acceptTypes)
        {
            if (type == typeof(void))
            {
                return string.Empty;
            }

            string supportedAcceptContentType;
            if (!typeof (Stream).IsAssignableFrom(type) && !typeof (RestResponse).IsAssignableFrom(type))
            {
                supportedAcceptContentType = (acceptTypes.Any() ? acceptTypes.Select(x => (x == "*/*") ? "application/json" : x).FirstOrDefault(ContentTypeSerializers.ContentTypeIsSupported) : "application/json");
            }
            else
            {
                supportedAcceptContentType = acceptTypes.First().Equals("application/octet-stream") ? "application/octet-stream" : null;
            }

            if (supportedAcceptContentType == null)
            {
                throw new ContentTypeNotSupportedException(ContentTypeHeader.Accept, request.Headers[ContentTypeHeader.Accept.ToString()]);
            }

            return supportedAcceptContentType;
        }
        
      
        
        /// <summary>
        /// Interfaces contribute their public instance methods and other types their public static
        /// methods. Each RESTMethodAttribute on a method yields its own parsed method, so one
        /// method can serve several routes. Invalid results are dropped without a log entry, and
        /// the warning fires only when a type has no attribute at all. Validation runs over the
        /// complete locked set, and a throw here ends Activate before any listener is created.
        /// </summary>
        private void ParseMethods()
        {
            foreach (var mappingEntry in Configuration.Routes.Mappings)
            {
                bool restMethodFound = false;

                var mappedType = mappingEntry.Key;
                var bindingFlags = BindingFlags.Public | (mappedType.IsInterface ? BindingFlags.Instance : BindingFlags.Static);
                foreach (var methodInfo in ReflectionSupport.GetMethods(mappedType, bindingFlags))
                {
                    foreach (RESTMethodAttribute attribute in methodInfo.GetCustomAttributes(typeof(RESTMethodAttribute), false))
                    {
                        restMethodFound = true;
                        var parsedMethod = this._restParser.ParseMethod(methodInfo, attribute, mappingEntry.Value, mappedType);
                        if (parsedMethod.IsValid)
                        {
                            Configuration.ParsedMethods.Add(parsedMethod);
                        }
                    }
                }

                if (!restMethodFound)
                {
                    //The HttpMapped type specified no REST endpoints
                    this._systemLog.WarnFormat("The mapped type {0} contained no endpoints.", mappedType.FullName);
                }
            }
            Configuration.ParsedMethods.Locked = true;

            // Validate parsed methods - will throw exceptions for invalid routing, even prev. matching routes
            this._restParser.ValidateParsedMethods(Configuration.ParsedMethods.Methods);
        }

        /// <summary>
        /// Repeats until no "//" is left, because one Replace pass can leave a pair behind: "///a"
        /// becomes "//a" and then "/a".
        /// </summary>
        public static string RemoveDoubleSlashes(string path)
        {
            while (path.Contains("//"))
            {
                path = path.Replace("//", "/");
            }
            return path;
        }

        /// <summary>
        /// Joins with slashes and collapses the doubles. For example "/api", "/users", "{id}" gives
        /// "//api//users/{id}", then "/api/users/{id}". It is used only for the recorded URI
        /// template.
        /// </summary>
        private static string CombinePath(params string[] paths)
        {
            return RemoveDoubleSlashes("/" + string.Join("/", paths));
        }

        /// <summary>
        /// Serializes Activate and Deactivate so Running and _connectionHandler change together.
        /// </summary>
        private readonly object _activationLock = new object();
        private readonly ILifetimeScope _lifetimeScope;
        private readonly IHttpConnectionHandlerFactory _httpConnectionHandlerFactory;
        private readonly IContractResolverFactory _contractResolverFactory;
        private readonly Func<HttpConnectionHandler.HandleRequest, bool, IRequestHandler> _requestHandlerProvider;
        private readonly IRESTEngineGlobalParameters _globalParameters;
        private readonly IQSLog _systemLog;
        private readonly RESTLogEngine _restLogEngine;
        /// <summary>
        /// Holds at most one BackendException after each trim in HandleRequest; it is filled there
        /// and consumed by HandleServerException.
        /// </summary>
        private readonly ConcurrentQueue<BackendException> _exceptionQueue;
        private readonly RESTParser _restParser;

        /// <summary>
        /// Non-null only between a successful Activate and the next Deactivate, and only changed
        /// under _activationLock.
        /// </summary>
        private IHttpConnectionHandler _connectionHandler;
    }
}
