namespace APIConnectorInterfaces.HTTP_and_Authorisation.Facebook
{
    using System;
    using APIConnectorInterfaces.Exceptions;

    /// <summary>
    /// https://developers.facebook.com/docs/graph-api/using-graph-api
    /// https://developers.facebook.com/docs/graph-api/using-graph-api/error-handling
    /// 
    /// Sample JSON:

    /// {"error": {
    ///     "message": "(#4) Application request limit reached",
    ///     "type": "OAuthException",
    ///     "code": 4,
    ///     "fbtrace_id": "BqUdSsOdzM/"
    ///}
    ///
    /// {
    ///     "message": "(#2) Service temporarily unavailable",
    ///     "type": "OAuthException",
    ///     "code": 2,
    ///     "is_transient": true,
    ///     "error_user_title": "Service Temporarily Unavailable",
    ///     "error_user_msg": "Please retry your request later.",
    ///     "fbtrace_id": "AIqwG70CAxg"
    /// }
    /// 
    /// "error": {
    ///    "message": "An active access token must be used to query information about the current user.",
    ///    "type": "OAuthException",
    ///    "code": 2500,
    ///    "fbtrace_id": "Hs1OTWU3DgZ"
    /// }
    /// 
    /// </summary>
    public class FacebookError
    {
        /// <summary>
        /// Dont is the first member and therefore the default value.
        /// </summary>
        public enum eRetry
        {
            Dont,
            WaitShortTime,
            WaitLongTime
        }
        
        public class Error
        {
            public string message;
            /// <summary>
            /// Nullable, so a field absent from the JSON stays null instead of 0.
            /// </summary>
            public int? code;

            public string error_user_title;

            public string error_user_msg;

            public int? error_subcode;
            public string fbtrace_id;
            public bool? is_transient;

            public string type;
        }

        /// <summary>
        /// Null when the JSON has no "error" object, and ShouldRetry then answers Dont.
        /// </summary>
        public Error error;

        /// <summary>
        /// The web exception that contained this exception (using FromException)
        /// </summary>
        public WebExceptionDetails WebExceptionDetails { get; internal set; }

        /// <summary>
        /// Only valid if using FromJSON or when FromException was called on a WebException that gave a JSON error.
        /// </summary>
        public string RawJSON { get; private set; }

        /// <summary>
        /// Only valid when FromException was called on a WebException.
        /// </summary>
        public int? HTTPErrorCode { get; private set; }


        public eRetry ShouldRetry
        {
            get
            {
                // Only code decides; is_transient and type are never consulted.
                if (error == null || error.code == null)
                {
                    return eRetry.Dont;
                }

                // Rate-limit codes 4, 17 and 341 map to WaitLongTime, and 1 and 2 map to
                // WaitShortTime. Every other code, listed below or not, gives Dont.
                if (error.code == 4) // Too many calls per user per period
                {
                    return eRetry.WaitLongTime;
                }

                if (error.code == 17) //User request limit reached
                {
                    return eRetry.WaitLongTime;
                }

                if (error.code == 341) //limit is reached
                {
                    return eRetry.WaitLongTime;
                }

                if (error.code == 1) //Unknown Error
                {
                    return eRetry.WaitShortTime;
                }

                if (error.code == 2) //Service temporarily unavailable
                {
                    return eRetry.WaitShortTime;
                }

                if (error.code == 190) // Access Token appears to be invalid or expired
                {
                    return eRetry.Dont;
                }

                if (error.code == 102 && error.error_subcode == null)
                {
                    //session must be invalid: User has changed the password
                    return eRetry.Dont;
                }

                if (error.code == 10) //permission denied
                {
                    return eRetry.Dont;
                }

                return eRetry.Dont;
            }
        }


        public static FacebookError FromJSON(string json)
        {
            var parsed = Helpers.Json.FromJson<FacebookError>(json);
            // RawJSON keeps the exact input text alongside the parsed fields.
            parsed.RawJSON = json;
            return parsed;
        }


        public static FacebookError FromException(Exception ex)
        {
            // When no web exception details come back, the overload below returns null.
            return FromException(WebExceptionDetails.FindAndParseWebException(ex));
        }



        public static FacebookError FromException(WebExceptionDetails wed)
        {
            // Null details or an empty body mean there is no Facebook error, not a failure.
            if (wed == null)
            {
              return null;
            }



            string text = null;
            try
            {

                text = wed.ResponseBody;
                if (string.IsNullOrEmpty(text))
                {
                    return null;
                }



                var ret = FromJSON(text);
                ret.RawJSON = wed.ResponseBody;
                // StatusCode.Value throws when no status is present. Inside the try, that is
                // reported like a parse failure.
                ret.HTTPErrorCode = wed.StatusCode.Value;
                ret.WebExceptionDetails = wed;
                return ret;
            }
            catch (Exception errParse)
            {
                // Any failure in parsing or copying becomes an APIConnectorException, with the
                // body text passed through EXT_CapLength(100, "...").
                throw new APIConnectorException($"FromException: Error deserialising JSON '{text.EXT_CapLength(100, "...")}' - {errParse.Message}", typeof(FacebookError));
            }
        }
    }
}
