/*
 * Matches incoming HTTP requests against REST method descriptions and builds the argument values
 * for the target method. At startup it also turns a method and its RESTMethodAttribute into such a
 * description. ParseMethod splits the URI template into path parts and query parameters, validates
 * them against the method's reflected parameters and marks the result valid, and
 * ValidateParsedMethods then checks IDs across the whole set. ParseRequest uses a ParsedMethod to
 * compare the request path segment by segment and convert path and query values. It then either
 * deserializes a body or streams an uploaded file to a temporary file whose path becomes the body
 * argument. A static memory cache and lock, shared by every instance, count recent uploads per
 * host and remote address when DoS protection is on.
 */
using SelneTro.Common.Exceptions;
using SelneTro.Common.Communication.Server;
using SelneTro.Common.Serialization;
using SelneTro.Communication.Communication;
using SelneTro.ExtendedFramework;
using SelneTro.IO;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.Caching;
using System.Web;
using static SelneTro.ExtendedFramework.Extensions.Format;

namespace SelneTro.Common.Communication.REST.Server
{
    /// <summary>
    /// Instance fields are set once in the constructor and only read afterwards. Per-request data
    /// travels in parameters and in the returned ParsedRequest.
    /// </summary>
    public class RESTParser
    {
        /// <summary>
        /// Used for opening, measuring and deleting the temporary upload files.
        /// </summary>
        private readonly IFileSystem _fileSystem;
        /// <summary>
        /// Splits multipart/form-data request bodies into parts for WriteFormPartToTemporaryFile.
        /// </summary>
        private readonly IMultipartFormdataParser _multipartParser;
        /// <summary>
        /// Only its Configuration is read, to know how much server root path to strip from request
        /// URLs.
        /// </summary>
        private readonly IRESTEngine _restEngine;
        /// <summary>
        /// Directory under which GetTempFileName places uploaded request bodies; each upload gets a
        /// fresh Guid-named .tmp file here.
        /// </summary>
        private readonly string _temporaryPath;
        /// <summary>
        /// EnableDosProtector is read here to decide whether file uploads pass through
        /// VerifyRateLimit.
        /// </summary>
        private readonly IRESTEngineGlobalParameters _globalParameters;

        public RESTParser(IRESTEngineGlobalParameters globalParameters, IRESTEngine restEngine,
            string temporaryPath, IFileSystem fileSystem, IMultipartFormdataParser multipartParser)
        {
            _restEngine = restEngine;
            _temporaryPath = temporaryPath;
            _fileSystem = fileSystem;
            _multipartParser = multipartParser;
            _globalParameters = globalParameters;
        }

        /// <summary>
        /// Any empty segment left after SplitRequestPath means a doubled slash: 'a//b' gives 'a',
        /// '', 'b'. ParseRequest treats that as a bad request rather than a mismatch.
        /// </summary>
        private static bool HasEmptyParts(IEnumerable<string> path)
        {
            return path.Any(part => part.Length == 0);
        }

        /// <summary>
        /// A request can only match when its segment count equals the template's, because
        /// SetParsedRequestParameters indexes both arrays by the same position.
        /// </summary>
        private static bool IsOfEqualLength(string[] path, ParsedMethod parsedMethod)
        {
            return path.Length == parsedMethod.PathParts.Count;
        }

        private string GetRequestPath(IHttpListenerRequestWrapper httpRequest, ParsedMethod parsedMethod)
        {
            // The server root is counted only when configured, and the method's root path is
            // always stripped. Example: path '/api/items/5/' with server root '/api' and root path
            // '/items' gives Substring(10) = '/5/', then '5/' after trimming. The prefix itself is
            // not compared here, and a path shorter than both roots makes Substring throw.
            var serverRootPathLength = _restEngine.Configuration.HasEmptyServerRootPath
                ? 0
                : _restEngine.Configuration.ServerRootPath.Length;

            // Strip root path as well as leading slash
            return httpRequest.Url.AbsolutePath.Substring(parsedMethod.RootPath.Length + serverRootPathLength)
                .TrimStart('/');
        }

        private static string[] SplitRequestPath(string requestPath)
        {
            // Only one trailing empty element is dropped, so 'items/5/' gives 'items', '5'. An
            // empty path gives an empty array, which matches templates with no path parts. Any
            // further empties are left for HasEmptyParts.
            var requestPathSplit = requestPath.Split('/');
            if (string.IsNullOrEmpty(requestPathSplit[requestPathSplit.Length - 1]))
            {
                // Remove trailing empty path element, if present
                requestPathSplit = requestPathSplit.Take(requestPathSplit.Length - 1).ToArray();
            }

            return requestPathSplit;
        }

        /// <summary>
        /// Fills ParameterValues from the path first, then from the query, and returns the request.
        /// At the first failure it returns the result of Mismatch with a reason instead.
        /// </summary>
        private static ParsedRequest SetParsedRequestParameters(ParsedMethod parsedMethod, ParsedRequest parsedRequest,
            NameValueCollection queryString, string[] requestPathSplit)
        {
            int queryStringMatchCounter = 0;
            object value;
            for (int i = 0; i < parsedMethod.PathParts.Count; i++)
            {
                // Both arrays have equal length here, checked in ParseRequest, so position i pairs
                // a template part with the request segment at the same index.
                if (parsedMethod.PathParts[i].HasIdentifier)
                {
                    var parameterName = parsedMethod.PathParts[i].Identifier;
                    var parameter =
                        parsedMethod.Method.GetParameters()
                            .First(x => x.Name == parameterName);

                    // Path segments are decoded by HttpConstants.DecodeString before conversion. A
                    // value that does not convert to the parameter's type, such as 'abc' for an
                    // int, is reported as a mismatch, not an exception.
                    if (!Converter.TryConvertValue(HttpConstants.DecodeString(requestPathSplit[i]), parameter.ParameterType,
                        out value))
                    {
                        return parsedRequest.Mismatch("Invalid value for " + parameter.ParameterType.Name);
                    }

                    parsedRequest.ParameterValues.Add(parameter, value);
                }
                else if (!requestPathSplit[i].Equals(parsedMethod.PathParts[i].Value, StringComparison.CurrentCultureIgnoreCase))
                {
                    // Literal template segments must equal the request segment, compared
                    // case-insensitively under the current culture, so 'Items' matches a template
                    // part 'items'.
                    return parsedRequest.Mismatch("Invalid parameter value");
                }
            }

            // Each template query key is looked up case-insensitively among the request keys. Null
            // keys, which ParseQueryString produces for entries without '=', are skipped in the
            // lookup.
            foreach (var queryParameterName in parsedMethod.QueryParameters.Keys)
            {
                var queryStringAsRequestPath = queryString.AllKeys.FirstOrDefault(x => x != null && x.Equals(queryParameterName, StringComparison.CurrentCultureIgnoreCase));
                if (queryStringAsRequestPath == null)
                {
                    // Only query keys bound to an optional method parameter may be absent.
                    // ParseMethod sets IsOptional, and it leaves literal keys required.
                    if (parsedMethod.QueryParameters[queryParameterName].IsOptional)
                    {
                        continue;
                    }

                    return parsedRequest.Mismatch("Missing value for " + queryParameterName);
                }

                // Counts the template keys found in the request, for the final check against the
                // number of request keys.
                ++queryStringMatchCounter;

                // Keys with a literal or empty template value contribute only their presence;
                // their request value is neither compared nor stored.
                if (parsedMethod.QueryParameters[queryParameterName].Value.Length > 0 &&
                    parsedMethod.QueryParameters[queryParameterName].HasIdentifier)
                {
                    var parameterName = parsedMethod.QueryParameters[queryParameterName].Identifier;
                    var parameter =
                        parsedMethod.Method.GetParameters().First(x => x.Name == parameterName);

                    // The indexer returns the value that ParseQueryString has already URL-decoded.
                    // For a repeated key it holds the values joined by commas, and that joined
                    // text must convert as a whole.
                    if (!Converter.TryConvertValue(queryString[queryStringAsRequestPath], parameter.ParameterType, out value))
                    {
                        return parsedRequest.Mismatch("Invalid value for " + parameter.ParameterType.Name);
                    }

                    parsedRequest.ParameterValues.Add(parameter, value);
                }
            }

            // Rejects requests that carry keys the template does not name. Template '?a={a}' with
            // request '?a=1&b=2' gives counter 1 against Count 2, which is a mismatch. Count
            // counts distinct keys, so a repeated key still counts once.
            return queryStringMatchCounter >= queryString.Count ? parsedRequest : parsedRequest.Mismatch("Missing parameter value(s)");
        }

        /// <summary>
        /// Builds the argument set for one request against one candidate method. Routing
        /// differences come back as a mismatch. Malformed paths, bad content types, rate limiting
        /// and upload failures throw instead. The body stream is read at most once, either for the
        /// body parameter or for the recording.
        /// </summary>
        public ParsedRequest ParseRequest(IHttpListenerRequestWrapper httpRequest, IHttpRecording httpRecording,
            IObjectCreator objectCreator, ParsedMethod parsedMethod)
        {
            ParsedRequest parsedRequest = new ParsedRequest(parsedMethod);
            var requestPathSplit = SplitRequestPath(GetRequestPath(httpRequest, parsedMethod));

            // Checked before the length test, so a doubled slash fails as a bad request even when
            // the segment count would not match.
            if (HasEmptyParts(requestPathSplit))
            {
                throw BackendException.BadRequest(() => $"Request path '{httpRequest.RawUrl}' contains empty part", null);
            }

            if (!IsOfEqualLength(requestPathSplit, parsedMethod))
            {
                // An empty reason marks a plain shape mismatch, as opposed to a conversion or
                // missing-value failure.
                return parsedRequest.Mismatch(string.Empty);
            }

            // Query parsing waits until the path shape matches, so candidates with a different
            // shape cost no query work.
            var queryString = HttpUtility.ParseQueryString(httpRequest.Url.Query);
            parsedRequest = SetParsedRequestParameters(parsedMethod, parsedRequest, queryString, requestPathSplit);
            // Body handling runs only after a full path and query match, so the input stream is
            // left untouched for candidates that do not match.
            if (!parsedRequest.Match)
            {
                return parsedRequest;
            }

            if (parsedMethod.HasBodyParameter)
            {
                // A body parameter requires some Content-Type header; its actual value is checked
                // in each branch below.
                if (string.IsNullOrEmpty(httpRequest.ContentType))
                {
                    throw new ContentTypeNotSupportedException(ContentTypeHeader.ContentType, httpRequest.ContentType, "Content-Type header missing");
                }

                // ValidateParsedMethod ensures at parse time that this name exists among the
                // method parameters, so First finds it.
                var bodyParameter = parsedMethod.Method.GetParameters()
                    .First(parameter => parameter.Name == parsedMethod.BodyParameter);

                object value;
                if (parsedMethod.BodyIsFile)
                {
                    string tempFileName;

                    // The content type is rejected before any rate counting or disk write takes
                    // place.
                    if (!HasMatchingFileContentType(httpRequest, parsedMethod))
                    {
                        throw new ContentTypeNotSupportedException(ContentTypeHeader.ContentType, httpRequest.ContentType,
                            "Acceptable content types are " +
                            string.Join(" ",
                                parsedMethod.AcceptableFileContentTypes.Select(x => x.ToString())));
                    }

                    // Rate limiting applies only to file uploads, and only when both the URL and
                    // the remote endpoint are known; a request missing either skips the check.
                    if (_globalParameters.EnableDosProtector)
                    {
                        var hasRemoteEndpoint = httpRequest.RemoteEndPoint != null;
                        var hasUrl = httpRequest.Url != null;
                        if (hasUrl && hasRemoteEndpoint)
                        {
                            var rateLimitOk = VerifyRateLimit(httpRequest);
                            if (!rateLimitOk)
                                throw BackendException.TooManyRequests(() => "Too many requests", null);
                        }
                    }

                    // The application content type and any other accepted type are both streamed
                    // raw. Multipart bodies are unpacked and their part contents concatenated into
                    // one file.
                    try
                    {
                        if (httpRequest.IsSelneTroAppContentType())
                        {
                            tempFileName = StreamToTemporaryFile(httpRequest);
                        }
                        else if (httpRequest.IsMultipartFormDataContentType())
                        {
                            tempFileName = WriteFormPartToTemporaryFile(httpRequest);
                        }
                        else
                        {
                            tempFileName = StreamToTemporaryFile(httpRequest);
                        }
                    }
                    catch (BackendException ex)
                    {
                        // Only the message of an inner BackendException is kept in the localized
                        // text. The too-many-requests error thrown above lies outside this try and
                        // propagates unwrapped.
                        throw BackendException.BadRequest(
                            new LocalizedResource(() => "File upload error: {0}",
                                ex.Message),
                            ex);
                    }
                    catch (Exception e)
                    {
                        // Any other failure, for example an I/O error, also becomes a bad request,
                        // with the cause attached.
                        throw BackendException.BadRequest(() => "File upload error", e);
                    }

                    // The body argument is the temporary file path, which is why ValidateFileBody
                    // requires a string parameter.
                    value = tempFileName;

                    // The recording stores a placeholder instead of the file bytes, with the
                    // length taken from disk. GetFileSize gives 0 if the file cannot be inspected.
                    httpRecording.IfNotNull(recording =>
                    {
                        recording.AddCustomValue("Record Info",
                            AsInvariant($"Request body was stored as a file, written to '{tempFileName}'"));
                        recording.Request.Body = "<bytes>";
                        recording.Request.BodyLength = GetFileSize(tempFileName);
                    });
                }
                else
                {
                    // Non-file bodies must have a content type with a registered serializer; the
                    // error text names application/json as the accepted type.
                    if (!ContentTypeSerializers.ContentTypeIsSupported(httpRequest.ContentType))
                    {
                        throw new ContentTypeNotSupportedException(ContentTypeHeader.ContentType,
                            httpRequest.ContentType, AsInvariant($"Acceptable content type is \"{"application/json"}\"."));
                    }

                    var serializer = ContentTypeSerializers.GetSerializerByContentType(httpRequest.ContentType);

                    // The whole body is read into memory before deserialization, and the same
                    // string is reused for the recording.
                    var body = GetBodyAsString(httpRequest);

                    httpRecording.IfNotNull(recording =>
                    {
                        recording.Request.Body = body;
                        recording.Request.BodyLength = body.Length;
                    });

                    // Stays empty unless a partial update finds a non-empty Guid. This value
                    // decides which Deserialize overload runs.
                    var id = Guid.Empty;

                    // Partial updates look for an already parsed argument named 'id' that holds a
                    // Guid, from path or query; template 'items/{id}' with request 'items/<guid>'
                    // supplies one. A non-empty value is set as objectCreator.ItemID, and
                    // objectCreator is passed to Deserialize.
                    if (parsedMethod.CanPartialUpdate)
                    {
                        if (objectCreator != null)
                        {
                            var guid = parsedRequest.ParameterValues
                                .Where(x => x.Key.Name == "id" && x.Value is Guid)
                                .Select(x => (Guid?)x.Value)
                                .FirstOrDefault();

                            if (guid.HasValue)
                            {
                                id = guid.Value;
                                if (id != Guid.Empty)
                                {
                                    objectCreator.ItemID = id;
                                }
                                else
                                {
                                    // A missing or empty id only pauses an attached debugger;
                                    // otherwise the request continues with plain deserialization.
                                    BreakIfAttached();
                                }
                            }
                            else
                            {
                                BreakIfAttached();
                            }
                        }
                        else
                        {
                            BreakIfAttached();
                        }
                    }

                    // Only a non-empty id routes through the objectCreator overload. In every
                    // other case, including a null objectCreator, the type is deserialized without
                    // it.
                    value = id == Guid.Empty
                        ? serializer.Deserialize(body, bodyParameter.ParameterType)
                        : serializer.Deserialize(body, bodyParameter.ParameterType, objectCreator);
                }

                // Adds the file path or the deserialized object under the body parameter, after
                // all path and query values.
                parsedRequest.ParameterValues.Add(bodyParameter, value);
            }
            else
            {
                // A body sent to an endpoint without a body parameter is only recorded, never
                // passed to the method. Read errors are swallowed so the recording step cannot
                // fail the request.
                httpRecording.IfNotNull(recording =>
                {
                    try
                    {
                        var body = GetBodyAsString(httpRequest);
                        if (body.Length == 0)
                        {
                            return;
                        }

                        recording.AddCustomValue("Record Info", "Targeted REST endpoint did not expect any request body");
                        recording.Request.Body = body;
                        recording.Request.BodyLength = body.Length;
                    }
                    catch
                    {
                    }
                });
            }

            return parsedRequest;
        }

        /// <summary>
        /// Counts uploads per host name and remote address in the static cache. The first request
        /// adds count 1, and AddOrGetExisting returns null, so it passes. Later requests read the
        /// stored count and fail once it reaches RateLimitConst.NO_OF_REQUESTS; otherwise they
        /// store count+1. Every Set renews the absolute expiry, so the count resets only after
        /// RateLimitConst.POLLING_TIME_OFFSET seconds without an accepted request.
        /// </summary>
        private static bool VerifyRateLimit(IHttpListenerRequestWrapper httpRequest)
        {
            var hostname = httpRequest.Url.Host;
            var remoteAddress = httpRequest.RemoteEndPoint.Address.ToString();
            // Keying on both parts keeps separate counters for the same client address calling
            // different host names.
            var partitionCacheKey = hostname + "-" + remoteAddress;

            // The lock makes the read, compare and Set one step, so two concurrent requests from
            // one client cannot both see the same count.
            lock (_syncLock)
            {
                var cachedValue = MemoryCache.AddOrGetExisting(partitionCacheKey, 1, DateTimeOffset.Now.AddSeconds(RateLimitConst.POLLING_TIME_OFFSET));
                if (cachedValue != null)
                {
                    // It already exists in cache
                    var currentCount = (int)cachedValue;
                    if (currentCount >= RateLimitConst.NO_OF_REQUESTS)
                        return false;
                    MemoryCache.Set(partitionCacheKey, currentCount + 1, DateTimeOffset.Now.AddSeconds(RateLimitConst.POLLING_TIME_OFFSET));
                }
            }

            return true;
        }

        private static string GetBodyAsString(IHttpListenerRequestWrapper httpRequest)
        {
            // Reads the remaining input stream to its end; ParseRequest calls this at most once
            // per request, since the stream is then consumed.
            return new System.IO.StreamReader(httpRequest.InputStream).ReadToEnd();
        }

        /// <summary>
        /// Static, so counts are shared by all RESTParser instances in the process.
        /// </summary>
        private static ObjectCache MemoryCache { get; } = new MemoryCache("rateLimitCache");

        /// <summary>
        /// Guards the read-modify-write of counters in VerifyRateLimit.
        /// </summary>
        private static readonly object _syncLock = new object();

        /// <summary>
        /// Has an effect only under a debugger; in normal runs it does nothing.
        /// </summary>
        private static void BreakIfAttached()
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                System.Diagnostics.Debugger.Break();
            }
        }

        /// <summary>
        /// Any failure to read file info is reported as size 0. StreamToTemporaryFile then sees
        /// that as a length mismatch when the declared length is non-zero.
        /// </summary>
        private long GetFileSize(string tempFileName)
        {
            try
            {
                return _fileSystem.GetFileInfo(tempFileName).Length;
            }
            catch
            {
                return 0;
            }
        }

        [SuppressMessage(
            "Microsoft.Usage",
            "CA2202:Do not dispose objects multiple times",
            Justification =
                "False positive; https://developercommunity.visualstudio.com/content/problem/157003/ca2202-false-posititive-with-try-catch-with-filter.html")]
        private string StreamToTemporaryFile(IHttpListenerRequestWrapper httpRequest)
        {
            // Copies the raw body into a new temporary file and returns its path. A negative
            // ContentLength means the length is unknown, and then the only limit is half the free
            // space on the temp file's drive. Otherwise the body must match the declared length
            // exactly.
            var unknownContentLength = httpRequest.ContentLength < 0;
            var tempFileName = GetTempFileName();

            try
            {
                // Half the drive's free space is the upper bound; a declared length above it fails
                // before any byte is written.
                var maxAllowedStreamLength = new System.IO.DriveInfo(tempFileName).AvailableFreeSpace / 2;
                var bufferSize = CalculateBufferSize(httpRequest);

                if (!unknownContentLength && httpRequest.ContentLength > maxAllowedStreamLength)
                {
                    throw BackendException.BadRequest(() => "File too big", null);
                }

                using (var fileWriter = _fileSystem.OpenWrite(tempFileName, bufferSize, System.IO.FileMode.OpenOrCreate))
                {
                    var buffer = new byte[bufferSize];
                    int readLength;
                    while ((readLength = httpRequest.InputStream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        // Checked before each chunk is written. With ContentLength 100, a stream
                        // delivering 120 bytes fails once the running total passes 100, so
                        // oversized bodies never fully reach disk.
                        var temporaryStreamLength = fileWriter.Stream.Length + readLength;
                        if ((unknownContentLength && temporaryStreamLength > maxAllowedStreamLength) ||
                            (!unknownContentLength && temporaryStreamLength > httpRequest.ContentLength))
                        {
                            throw BackendException.BadRequest(() => "Invalid file length, too big", null);
                        }

                        fileWriter.Write(buffer, 0, readLength);
                    }
                }

                // Catches bodies shorter than declared: ContentLength 100 with only 90 bytes
                // received is a mismatch.
                var fileLength = GetFileSize(tempFileName);
                if (!unknownContentLength && fileLength != httpRequest.ContentLength)
                {
                    throw BackendException.BadRequest(() => "Invalid file length, mismatch", null);
                }

                return tempFileName;
            }
            catch (Exception) when (RemoveFile(tempFileName, false))
            {
                // RemoveFile deletes the partial file inside the exception filter and returns
                // false. The filter therefore never matches, and the original exception continues
                // unchanged to the caller.
                throw;
            }
        }

        /// <summary>
        /// Returns its second argument unchanged so it can serve as an exception filter that
        /// performs cleanup. It deletes only when the file exists.
        /// </summary>
        private bool RemoveFile(string tempPath, bool @return)
        {
            if (_fileSystem.FileExists(tempPath))
                _fileSystem.FileDelete(tempPath, false);
            return @return;
        }

        /// <summary>
        /// Scales the copy buffer to one tenth of the declared length, kept between 8192 bytes and
        /// 1 MiB. 50,000 bytes gives 5,000, raised to 8192; 5,000,000 gives 500,000; 50,000,000
        /// gives 5,000,000, capped to 1,048,576. An unknown length keeps 8192. The cap keeps the
        /// cast to int in range.
        /// </summary>
        private static int CalculateBufferSize(IHttpListenerRequestWrapper httpRequest)
        {
            var bufferSize = (long)8192;
            if (httpRequest.ContentLength >= 0)
            {
                bufferSize = Math.Min(httpRequest.ContentLength / 10, 1024 * 1024);
                bufferSize = bufferSize < 8192 ? 8192 : bufferSize;
            }

            return (int)bufferSize;
        }

        /// <summary>
        /// Writes the contents of every form part, in order, into one temporary file and returns
        /// its path. Only half the free drive space limits the total; the declared Content-Length
        /// is not compared, as it would also include multipart headers and boundaries.
        /// </summary>
        private string WriteFormPartToTemporaryFile(IHttpListenerRequestWrapper httpRequest)
        {
            var tempFileName = GetTempFileName();
            var bufferSize = CalculateBufferSize(httpRequest);

            try
            {
                var maxAllowedStreamLength =
                    new System.IO.DriveInfo(System.IO.Path.GetFullPath(tempFileName)).AvailableFreeSpace / 2;

                using (var fileWriter = _fileSystem.OpenWrite(tempFileName, bufferSize, System.IO.FileMode.OpenOrCreate))
                {
                    using (var formdataContainer = _multipartParser.GetFormdataContainer(httpRequest))
                    {
                        // Parts are not filtered by name or type, so a form with several files
                        // yields their bytes concatenated.
                        foreach (var formdataPart in formdataContainer.FormdataParts)
                        {
                            using (var partStream = formdataPart.GetContentStream())
                            {
                                var buffer = new byte[bufferSize];
                                int readLength;
                                while ((readLength = partStream.Read(buffer, 0, buffer.Length)) > 0)
                                {
                                    if (fileWriter.Stream.Length + readLength > maxAllowedStreamLength)
                                    {
                                        throw BackendException.BadRequest(() => "Invalid file length, too big", null);
                                    }

                                    fileWriter.Write(buffer, 0, readLength);
                                }
                            }
                        }
                    }
                }

                return tempFileName;
            }
            catch (Exception)
            {
                // Deletes the partial file on any failure, then rethrows the original exception.
                RemoveFile(tempFileName, false);
                throw;
            }
        }

        /// <summary>
        /// Decides whether the request's content type is accepted for a file body. Any accepts
        /// everything. Otherwise the request maps to SelneTroApp, FormPart or Unknown, and Unknown
        /// passes only when that value is listed. An empty list or a non-file method always yields
        /// false.
        /// </summary>
        private static bool HasMatchingFileContentType(IHttpListenerRequestWrapper httpRequest, ParsedMethod parsedMethod)
        {
            if (!parsedMethod.BodyIsFile)
            {
                return false;
            }

            if (!parsedMethod.AcceptableFileContentTypes.Any())
            {
                return false;
            }

            if (parsedMethod.AcceptableFileContentTypes.Contains(FileContentType.Any))
            {
                return true;
            }

            FileContentType contentType = FileContentType.Unknown;

            if (httpRequest.IsSelneTroAppContentType())
            {
                contentType = FileContentType.SelneTroApp;
            }
            else if (httpRequest.IsMultipartFormDataContentType())
            {
                contentType = FileContentType.FormPart;
            }

            return parsedMethod.AcceptableFileContentTypes.Contains(contentType);
        }

        /// <summary>
        /// Startup checks on a freshly built ParsedMethod; each failure throws RESTEngineException
        /// naming the method.
        /// </summary>
        private static void ValidateParsedMethod(ParsedMethod parsedMethod)
        {
            // new Guid() equals Guid.Empty, so an empty ID is rejected even though it parsed.
            if (parsedMethod.ID == new Guid())
            {
                throw new RESTEngineException($"ID is not set, or set to empty, for method {parsedMethod.MethodFullName}");
            }

            if (parsedMethod.HTTPMethod == HTTPMethod.Undefined)
            {
                throw new RESTEngineException(
                    $"HTTP method '{HTTPMethod.Undefined}' for method {parsedMethod.MethodFullName} is invalid");
            }

            if (parsedMethod.URITemplate == null)
            {
                throw new RESTEngineException($"URI template for method {parsedMethod.MethodFullName} is missing");
            }

            // Only POST, PUT and DELETE may declare a body parameter.
            if ((parsedMethod.HTTPMethod != HTTPMethod.Post) && (parsedMethod.HTTPMethod != HTTPMethod.Put)
                && (parsedMethod.HTTPMethod != HTTPMethod.Delete) &&
                (!string.IsNullOrEmpty(parsedMethod.BodyParameter)))
            {
                throw new RESTEngineException(
                    $"Body parameter not allowed for method {parsedMethod.MethodFullName} with HTTP method '{parsedMethod.HTTPMethod}'");
            }

            // The body name must be a real method parameter, because ParseRequest looks that
            // parameter up with First.
            if (parsedMethod.HasBodyParameter && (parsedMethod.Method.GetParameters().All(parameter =>
                parameter.Name != parsedMethod.BodyParameter)))
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} contains mismatching body parameter identifier '{parsedMethod.BodyParameter}'");
            }
        }

        /// <summary>
        /// File bodies are limited to POST and PUT. They need a body parameter of type string to
        /// receive the temporary file path, and at least one acceptable content type for
        /// HasMatchingFileContentType.
        /// </summary>
        private static void ValidateFileBody(ParsedMethod parsedMethod)
        {
            if ((parsedMethod.HTTPMethod != HTTPMethod.Post) && (parsedMethod.HTTPMethod != HTTPMethod.Put))
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} with HTTP method {parsedMethod.HTTPMethod} is not valid for file body");
            }

            if (!parsedMethod.HasBodyParameter)
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} with HTTP method '{parsedMethod.HTTPMethod}' is missing body parameter");
            }

            var parameterType = parsedMethod.Method.GetParameters()
                .Where(parameter => parameter.Name == parsedMethod.BodyParameter)
                .Select(parameter => parameter.ParameterType)
                .FirstOrDefault();
            // A null type means no parameter has that name, a case ValidateParsedMethod has
            // already rejected; so in practice only a non-string type fails here.
            if ((parameterType != default(Type)) && (parameterType != typeof(string)))
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} with HTTP method '{parsedMethod.HTTPMethod}' has invalid body parameter type");
            }

            if (!parsedMethod.AcceptableFileContentTypes.Any())
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} with HTTP method {parsedMethod.HTTPMethod} is missing acceptable content types for file body");
            }
        }

        /// <summary>
        /// File responses must be GET methods returning exactly FileDownloadInfo; a derived return
        /// type fails the equality test.
        /// </summary>
        private static void ValidateFileResponse(ParsedMethod parsedMethod)
        {
            if (parsedMethod.HTTPMethod != HTTPMethod.Get)
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} with HTTP method {parsedMethod.HTTPMethod} is not valid for file response");
            }

            var returnType = parsedMethod.Method.ReturnType;
            if (returnType != typeof (FileDownloadInfo))
            {
                throw new RESTEngineException(
                    $"Return type for file response method {parsedMethod.MethodFullName} with HTTP method '{parsedMethod.HTTPMethod}' is invalid; must be {nameof (FileDownloadInfo)}");
            }
        }

        [SuppressMessage(
            "Microsoft.Maintainability",
            "CA1505:AvoidUnmaintainableCode")]
        public ParsedMethod ParseMethod(MethodInfo method, RESTMethodAttribute attribute, string rootPath,
            Type resourceType)
        {
            // A disabled attribute yields an unvalidated ParsedMethod with IsValid false, so its
            // ID and template are never checked.
            if (!attribute.Enabled)
            {
                return new ParsedMethod {IsValid = false};
            }

            // Both ids must parse as Guids. Of the two, only ID is later rejected when it is
            // empty, by ValidateParsedMethod.
            Guid id;
            if (!Guid.TryParse(attribute.ID, out id))
            {
                throw new RESTEngineException("ID is not a valid Guid");
            }

            Guid standardId;
            if (!Guid.TryParse(attribute.StandardID, out standardId))
            {
                throw new RESTEngineException("StandardID is not a valid Guid");
            }

            // The declaring type is preferred; resourceType is used only when reflection reports
            // none.
            ParsedMethod parsedMethod = new ParsedMethod(method,
                id,
                standardId,
                attribute.Method,
                rootPath,
                attribute.URITemplate,
                attribute.BodyParameter,
                attribute.BodyIsFile,
                attribute.ResponseIsFile,
                method.DeclaringType ?? resourceType,
                attribute.ResponseContentType,
                attribute.CanPartialUpdate, attribute.Public, attribute.AcceptableFileContentTypes);

            // General checks run first, so the file checks below can assume a defined HTTP method
            // and an existing body parameter.
            ValidateParsedMethod(parsedMethod);

            List<string> identifiedParameterNames = new List<string>();

            // The body name is seeded into the identifier list, so a template identifier reusing
            // it is caught by the duplicate check below.
            if (parsedMethod.HasBodyParameter)
            {
                identifiedParameterNames.Add(parsedMethod.BodyParameter);
            }

            if (parsedMethod.BodyIsFile)
            {
                ValidateFileBody(parsedMethod);
            }

            if (parsedMethod.ResponseIsFile)
            {
                ValidateFileResponse(parsedMethod);
            }

            // Example template 'items/{id}?expand={expand}&mode=full'. The path 'items/{id}'
            // yields a literal part and an identifier part. The query yields expand, bound to the
            // method argument, and the literal key mode. A second '?' is rejected.
            var uriTemplateAndQueryTemplate = parsedMethod.URITemplate.Split('?');
            if (uriTemplateAndQueryTemplate.Length > 2)
            {
                throw new RESTEngineException(
                    $"URI template '{parsedMethod.URITemplate}' for method {parsedMethod.MethodFullName} contains multiple query delimiters");
            }

            string qp = uriTemplateAndQueryTemplate[0];
            string qt = uriTemplateAndQueryTemplate.Length > 1 ? uriTemplateAndQueryTemplate[1] : null;

            // Parse path parts
            var templatePathSplit = qp.Split('/');
            // Template and request paths are split the same way, so their part counts can be
            // compared for each request.
            List<ParsedMethod.PathPart> pathParts = SplitPathParts(parsedMethod, templatePathSplit);

            // Parse query parameters
            List<ParsedMethod.QueryParameter> queryParameters = new List<ParsedMethod.QueryParameter>();
            if (!string.IsNullOrEmpty(qt))
            {
                foreach (var queryTemplateSplitParameter in qt.Split('&'))
                {
                    // Splits at the first '=' only, so a value may itself contain '='. A key
                    // without '=' gets an empty value and becomes a required, presence-only key.
                    var queryTemplateSplitKeyValue = queryTemplateSplitParameter.Split(new[] {'='}, 2);
                    var queryParameterName = queryTemplateSplitKeyValue[0];
                    var queryParameterValue = queryTemplateSplitKeyValue.Length > 1
                        ? queryTemplateSplitKeyValue[1]
                        : string.Empty;
                    ParsedMethod.QueryParameter parameter =
                        ValidateParameter<ParsedMethod.QueryParameter>(parsedMethod, queryParameterValue);
                    if (parameter != null)
                    {
                        parameter.Name = queryParameterName;
                        queryParameters.Add(parameter);
                    }
                }
            }

            // Check for duplicate parameter identifiers
            identifiedParameterNames.AddRange(pathParts.Where(x => x.HasIdentifier).Select(x => x.Identifier));
            identifiedParameterNames.AddRange(queryParameters.Where(x => x.HasIdentifier).Select(x => x.Identifier));
            // The counts differ when any name appears twice, for example '{id}' in both path and
            // query, or a template identifier named like the body parameter.
            if (identifiedParameterNames.Count !=
                identifiedParameterNames.Distinct().Count())
            {
                throw new RESTEngineException(
                    $"One or more parameter identifier of URI template '{parsedMethod.URITemplate}'" +
                    (string.IsNullOrEmpty(parsedMethod.BodyParameter)
                        ? string.Empty
                        : $" and/or body parameter '{parsedMethod.BodyParameter}'") +
                    $" for method {parsedMethod.MethodFullName} have the same name as another parameter identifier");
            }

            // Parameters not bound to body, path or query must be optional, or be the single
            // request-wrapper parameter.
            var allParameters = parsedMethod.Method.GetParameters().ToList();
            var unmatchedParameters =
                allParameters.Except(allParameters.Where(p => identifiedParameterNames.Contains(p.Name))).ToList();

            if (unmatchedParameters.Count(ParameterIsHttpRequest) > 1)
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} contains more than one parameter of type {typeof(IHttpListenerRequestWrapper).FullName}");
            }

            if (
                unmatchedParameters.Count(parameter => !parameter.IsOptional && !ParameterIsHttpRequest(parameter)) >
                0)
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} contains unmatched non-optional parameters of types other than {typeof(IHttpListenerRequestWrapper).FullName}");
            }

            // Every path or query identifier except the body parameter needs a converter for its
            // parameter type, since SetParsedRequestParameters converts strings to that type on
            // each request.
            var identifiedParameterNamesMatchedWithHttpRequestBody =
                identifiedParameterNames.Except(parsedMethod.BodyParameter == null
                    ? new List<string>()
                    : new List<string> {parsedMethod.BodyParameter});
            if (
                identifiedParameterNamesMatchedWithHttpRequestBody.Any(
                    parameterName => !Converter.HasTypeConverterFor(allParameters.First(p => p.Name == parameterName).ParameterType)))
            {
                throw new RESTEngineException(
                    $"Method {parsedMethod.MethodFullName} contains one or more matched parameter of unsupported type");
            }

            // A query key becomes optional only when it binds a method parameter that is itself
            // optional; literal keys stay required.
            queryParameters.ForEach(
                x =>
                    x.IsOptional =
                        x.HasIdentifier && allParameters.First(p => p.Name == x.Identifier).IsOptional);

            parsedMethod.PathParts = pathParts;
            // ToDictionary throws on two query keys with the same name, so such templates fail at
            // startup.
            parsedMethod.QueryParameters = queryParameters.ToDictionary(x => x.Name);
            // IsValid is set only after all checks have passed.
            parsedMethod.IsValid = true;

            return parsedMethod;
        }

        /// <summary>
        /// Also true for parameter types that implement or derive from the wrapper interface.
        /// </summary>
        private static bool ParameterIsHttpRequest(ParameterInfo parameter)
        {
            return typeof (IHttpListenerRequestWrapper).IsAssignableFrom(parameter.ParameterType);
        }

        /// <summary>
        /// Unlike requests, a template with an empty segment throws at startup. '/items' splits
        /// into '' and 'items' and fails, so templates must not start with a slash. Only one
        /// trailing empty segment is tolerated.
        /// </summary>
        private List<ParsedMethod.PathPart> SplitPathParts(ParsedMethod parsedMethod, string[] templatePathSplit)
        {
            if (string.IsNullOrEmpty(templatePathSplit[templatePathSplit.Length - 1]))
            {
                // Remove trailing empty path element, if present
                templatePathSplit = templatePathSplit.Take(templatePathSplit.Length - 1).ToArray();
            }

            List<ParsedMethod.PathPart> pathParts = new List<ParsedMethod.PathPart>();
            foreach (var templateSplitPart in templatePathSplit)
            {
                if (templateSplitPart.Length == 0)
                {
                    throw new RESTEngineException(
                        $"URI template '{parsedMethod.URITemplate}' for method {parsedMethod.MethodFullName} contains empty path part");
                }

                // Each segment becomes either a literal part or an identifier part bound to a
                // method parameter.
                ParsedMethod.PathPart part = ValidateParameter<ParsedMethod.PathPart>(parsedMethod, templateSplitPart);
                if (part != null)
                {
                    pathParts.Add(part);
                }
            }

            return pathParts;
        }

        private string GetTempFileName()
        {
            // A fresh Guid name per upload keeps concurrent uploads in separate files.
            var tempFileName = Guid.NewGuid() + ".tmp";
            return System.IO.Path.Combine(_temporaryPath, tempFileName);
        }

        /// <summary>
        /// Classifies one template piece. Empty text gives a part with no identifier. Text without
        /// braces at either end is a literal unless it has braces inside. Text with braces at both
        /// ends names a method parameter. So 'items' is literal, 'a{b' and '{a' throw as corrupt,
        /// '{}' throws as empty, and '{id}' binds parameter id and records its type.
        /// </summary>
        private static T ValidateParameter<T>(ParsedMethod parsedMethod, string value)
            where T : class, ParsedMethod.IParameterIdentifier, new()
        {
            if (string.IsNullOrEmpty(value))
            {
                var part = new T();
                part.Value = value;
                return part;
            }

            if ((value[0] != '{') && (value[value.Length - 1] != '}'))
            {
                if (value.Contains("{") || value.Contains("}"))
                {
                    throw new RESTEngineException(
                        $"URI template '{parsedMethod.URITemplate}' for method {parsedMethod.MethodFullName} contains corrupt parameter identifier '{value}'");
                }

                var part = new T();
                part.Value = value;
                return part;
            }

            if (((value[0] == '{') && (value[value.Length - 1] != '}')) ||
                ((value[0] != '{') && (value[value.Length - 1] == '}')))
            {
                throw new RESTEngineException(
                    $"URI template '{parsedMethod.URITemplate}' for method {parsedMethod.MethodFullName} contains corrupt parameter identifier '{value}'");
            }

            if (value.Length < 3)
            {
                throw new RESTEngineException(
                    $"URI template '{parsedMethod.URITemplate}' for method {parsedMethod.MethodFullName} contains empty parameter identifier '{value}'");
            }

            // Strips the outer braces: '{id}' gives 'id', which must exactly match a method
            // parameter name.
            var parameterName = value.Substring(1, value.Length - 2);
            if (parsedMethod.Method.GetParameters().All(parameter => parameter.Name != parameterName))
            {
                throw new RESTEngineException(
                    $"URI template '{parsedMethod.URITemplate}' for method {parsedMethod.MethodFullName} contains mismatching parameter identifier '{value}'");
            }

            var type = parsedMethod.Method.GetParameters().First(x => x.Name == parameterName).ParameterType;

            var parameter = new T();
            parameter.Value = value;
            parameter.Identifier = parameterName;
            parameter.Type = type;
            return parameter;
        }

        public void ValidateParsedMethods(IEnumerable<ParsedMethod> parsedMethodList)
        {
            // IDs must be unique across the whole set; the error lists every clashing ID together
            // with the methods that share it.
            var duplicates =
                parsedMethodList.GroupBy(x => x.ID).Where(x => x.Count() > 1).ToArray();
            if (duplicates.Any())
            {
                throw new RESTEngineException(
                    "More than one REST method have the same ID; " + string.Join("; ",
                        duplicates.Select(
                            x => $"[{x.Key.ToString()}: {string.Join(", ", x.Select(y => y.MethodFullName))}]")));
            }
        }
    }
}
