/*
 * Path parsing and error translation shared by the Google Drive provider. Paths here are not real
 * paths but "folderId" or "folderId/fileName" strings. IsFile and IsFolder check that shape, and
 * GetFolderIdAndFileName splits it into the two parameters the connector calls take. The exception
 * extension turns a not-found result into the shared "Not found" error. It turns a web error whose
 * body holds Google's JSON error object into a user notification of the form "code message", using
 * GetErrorDetailsFromResponseBody.
 */
using System;
using System.Linq;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using GarvovexView.Qvx.QvxLibrary;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.Metadata;
using Newtonsoft.Json.Linq;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
    public static class GoogleDriveHelpers
    {
        /// <summary>
        /// Exactly one slash, at neither end: "root/foo.txt" and "1A2B3C/foo.txt" pass, while
        /// "/foo.txt", "root/" and "a/b/c" fail. Empty or whitespace input throws instead of
        /// returning false.
        /// </summary>
        public static bool IsFile(string path)
        {
            // e.g. root/foo.txt or 1A2B3C/foo.txt
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("IsFile requires a non empty path.");
            return (path.Count(c => c == '/') == 1) && !path.EndsWith("/") && !path.StartsWith("/");
        }

        public static bool IsFolder(string path)
        {
            // e.g. foo or 1A2B3C or root
            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException("IsFolder requires a non empty path.");
            // Any string without a slash counts as a folder id; whitespace-only input throws.
            return (path.Count(c => c == '/') == 0);
        }

        public static (string folderId, string fileName) GetFolderIdAndFileName(string path)
        {
            // e.g. "root" -> (root, null)
            // e.g. "1A2B3C" -> (1A2B3C, null)
            // e.g. "root/foo.txt" -> (root, foo.txt)
            // e.g. "1A2B3C/foo.txt" --> ("1A2B3C", "foo.txt")
            if (!string.IsNullOrWhiteSpace(path))
            {
                // Splitting on '/' decides the shape by the number of parts. "root" gives one part
                // and no file name. "1A2B3C/foo.txt" gives ("1A2B3C", "foo.txt"). "root/" gives an
                // empty second part, and "a/b/c" gives three parts; both fall through to the
                // exception.
                var parts = path.Split('/');

                switch (parts.Length)
                {
                    case 1: return (parts[0], null); // e.g. {folderId} (i.e. directory listing with no files)
                    case 2: if (!string.IsNullOrEmpty(parts[0]) && !string.IsNullOrEmpty(parts[1]))
                            return (parts[0], parts[1]); // root/foo.txt
                        break;
                }
            }

            throw new ArgumentException("GetFolderIdAndFileName expecting either 'root', {folderId}, root/{fileName} or {folderId}/{fileName}");
        }

        /// <summary>
        /// This always ends in a throw, so callers can treat the call as the end of their catch
        /// block. The order of the checks decides which message the user sees.
        /// </summary>
        public static void ThrowGoogleDriveSpecificException(this Exception ex, string location, IQwcLogger logger, bool isSelectFileUi = false)
        {
            string exceptionMetadata = null;
            string details = null;

            // The connector layer reports a missing item as an APIConnectorException whose message
            // is exactly "NotFound", which is mapped to the shared "Not found" error.
            if (ex is APIConnectorException && ex.Message == "NotFound")
            {
                GeneralHelpers.ThrowNotFoundException(isSelectFileUi);
            }

            var wex = WebExceptionDetails.FindAndParseWebException(ex);
            if (wex != null && !string.IsNullOrEmpty(wex.ResponseBody))
            {
                exceptionMetadata = wex.ResponseBody;

                // this splits the nexted json response from google in to an error object containing details and code
                try
                {
                    // If the body is not a JSON object, parsing throws and the empty catch leaves
                    // details null. The raw response body is then used as the message instead.
                    var errorDetails = GetErrorDetailsFromResponseBody(exceptionMetadata, logger);
                    var errorCode = errorDetails.Item2;
                    var responseBodyError = errorDetails.Item1;
                    details = $"{errorCode} {responseBodyError}";
                }
                catch
                {
                }
            }

            if (details != null)
                throw new UserNotificationException(details, ex);

            if (exceptionMetadata != null)
                throw new UserNotificationException(exceptionMetadata, ex);

            throw ex;
        }

        public static Tuple<string,string> GetErrorDetailsFromResponseBody(string responseBody, IQwcLogger logger)
        {
            var details = string.Empty;
            var code = string.Empty;

            // The body must be a JSON object, or Parse throws. For
            // {"error":{"code":404,"message":"File not found"}}, the result is ("File not found",
            // "404"), which the caller formats as "404 File not found".
            var responseBodyObject = JObject.Parse(responseBody);
            if (responseBodyObject != null)
            {
                var error = responseBodyObject.Property("error");
                if (error != null)
                {
                    // error.First is the value of the "error" property. A missing message or code
                    // gives null here, while a missing "error" property leaves both as empty
                    // strings.
                    details = error.First["message"]?.Value<string>();
                    code = error.First["code"]?.Value<string>();
                }
            }

            return new Tuple<string, string>(details, code);
        }

    }

}
