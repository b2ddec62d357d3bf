/*
 * Turns a failed Dropbox request into an exception that can be shown to a user. The extension
 * method first asks IsNotFoundError whether the response body describes a path/not_found error,
 * and if so calls GeneralHelpers.ThrowNotFoundException. Otherwise it builds a message from the
 * parsed error tag and reason, falls back to the raw response body, and finally rethrows the
 * original exception. Both methods rely on GetErrorDetailsFromResponseBody, which reads the tag
 * pair from the JSON body and uses empty strings for any part it cannot read.
 */
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Newtonsoft.Json.Linq;
using Garvovex.Connectors.SDK.Common.Commands;
using System;

namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
    public static class DropboxHelpers
    {
        private static readonly string DropboxErrorTagName = ".tag";
        private static readonly string DropboxErrorTypePath = "path";
        private static readonly string DropboxErrorTypeReasonNotFound = "not_found";

        /// <summary>
        /// After the not-found check, the method prefers a built status message, then the raw
        /// response body, then the original exception. Each of the last three statements throws.
        /// </summary>
        public static void ThrowDropboxSpecificException(this Exception ex, string path, IQwcLogger logger, bool isSelectFileUi = false)
        {
            string error = null;
            string statusMessage = null;

            if (IsNotFoundError(ex, logger)) GeneralHelpers.ThrowNotFoundException(isSelectFileUi);

            // see if we can return the Dropbox status message for the user
            var w = WebExceptionDetails.FindAndParseWebException(ex);
            if (w != null && string.IsNullOrEmpty(w.ResponseBody) == false)
            {
                error = w.ResponseBody;

                try
                {
                    var details = GetErrorDetailsFromResponseBody(error, logger);
                    var errorTag = details.Item1;
                    var actualError = details.Item2;
                    // A body of {"error":{".tag":"path","path":{".tag":"malformed_path"}}} yields
                    // ("path", "malformed_path"), so the next branch produces "An error occurred:
                    // path malformed_path for <path>".
                    if (errorTag == DropboxErrorTypePath && actualError == DropboxErrorTypeReasonNotFound)
                    {
                        statusMessage = $"Path not found: {path}";
                    }
                    else if (string.IsNullOrWhiteSpace(errorTag) == false && string.IsNullOrWhiteSpace(actualError) == false)
                    {
                        statusMessage = $"An error occurred: {errorTag} {actualError} for {path}";
                    }
                }
                catch { /* carry on... some other exception */ }
            }

            // return the status message, if we have one
            if (statusMessage != null) throw new UserNotificationException(statusMessage, ex);

            // return the error as is, if we have it.
            if (error != null) throw new UserNotificationException(error, ex);

            // if not, then return the exception as given...
            throw ex;
        }

        /// <summary>
        /// Returns true only for a parsed path/not_found pair. A missing web exception, an empty
        /// body or any parse failure gives false.
        /// </summary>
        private static bool IsNotFoundError(Exception ex, IQwcLogger logger)
        {
            var w = WebExceptionDetails.FindAndParseWebException(ex);
            if (w != null && string.IsNullOrEmpty(w.ResponseBody) == false)
            {
                try
                {
                    var details = GetErrorDetailsFromResponseBody(w.ResponseBody, logger);
                    var errorTag = details.Item1;
                    var actualError = details.Item2;
                    if (errorTag == DropboxErrorTypePath && actualError == DropboxErrorTypeReasonNotFound) return true;
                }
                catch { /* carry on... some other exception */ }
            }

            return false;
        }

        /// <summary>
        /// Returns (tag, reason) as empty strings when the body is not JSON or lacks the expected
        /// nesting. Parse errors are logged as warnings rather than thrown.
        /// </summary>
        private static Tuple<string, string> GetErrorDetailsFromResponseBody(string responseBody, IQwcLogger logger)
        {
            string errorTagValue = string.Empty, actualErrorValue = string.Empty;

            try // to extract the type of error, if it's a Dropbox API error.
            {
                var responseBodyObject = JObject.Parse(responseBody);
                if (responseBodyObject != null)
                {
                    var errorProperty = responseBodyObject.Property("error");
                    if (errorProperty != null)
                    {
                        // First on the error property is its value, the object that holds the
                        // ".tag" entry.
                        var errorTag = errorProperty.First[DropboxErrorTagName];
                        if (errorTag != null) errorTagValue = errorTag.Value<string>();

                        if (string.IsNullOrWhiteSpace(errorTagValue) == false)
                        {
                            // The tag's value names the nested property that holds the reason. For
                            // example, tag "path" leads to error.path[".tag"].
                            var actualError = errorProperty.First[errorTagValue];
                            if (actualError != null)
                            {
                                var actualErrorTag = actualError[DropboxErrorTagName];
                                if (actualErrorTag != null) actualErrorValue = actualErrorTag.Value<string>();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warn(typeof(DropboxHelpers), ex, "Exception while getting error details.");
            }

            return new Tuple<string, string>(errorTagValue, actualErrorValue);
        }
    }
}
