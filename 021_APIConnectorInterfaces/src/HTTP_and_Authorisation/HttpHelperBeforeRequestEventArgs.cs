using System;

using System.Net;



namespace APIConnectorInterfaces.HTTP_and_Authorisation

{



    /// <summary>

    /// Provides a convenient way for custom code to get the HttpWebRequest so it can be further configured.

    /// The code can also perform other tasks, like altering an OAuth token, etc.

    /// </summary>

    public class HttpHelperBeforeRequestEventArgs : EventArgs

    {

        /// <summary>
        /// Handlers get the live request before it is sent and may change its headers, credentials
        /// or tokens.
        /// </summary>
        public readonly HttpWebRequest WebRequest;

        public readonly object State;

        /// <summary>
        /// Lets a handler act differently on a retry than on the first try.
        /// </summary>
        public readonly int AttemptNumber;



        public HttpHelperBeforeRequestEventArgs(HttpWebRequest webRequest, int attempt, object state)

        {

            this.WebRequest = webRequest;

            this.AttemptNumber = attempt;

            this.State = state;

        }



        /// <summary>

        /// Makes it easier to perform basic authentication.  NB Will overwrite

        /// any existing Authorization Header.

        /// https://stackoverflow.com/questions/21437709/http-client-generating-401-response-when-using-basicauth

        /// </summary>

        public void SetBasicAuthentication(string userName, string password)

        {

            // https://stackoverflow.com/questions/21437709/http-client-generating-401-response-when-using-basic-auth

            string mergedCredentials = userName + ":" + password;

            // Encoding.Default is the machine's code page, so non-ASCII names or passwords may
            // encode differently between machines. Example: "a" and "b" join to "a:b", which
            // encodes to "YTpi".
            string credentials = System.Convert.ToBase64String(

                System.Text.Encoding.Default.GetBytes(mergedCredentials));

            // The indexer replaces any existing value, giving "Basic YTpi" for the example above.
            this.WebRequest.Headers["Authorization"] = "Basic " + credentials;

        }

    }



    public class HttpHelperRequestExceptionArgs : EventArgs

    {

        public readonly WebResponse WebResponse;

        public readonly Exception Exception;

        public readonly int Attempt;



        /// <summary>

        /// Only works if CancelFutureRetries also set to true.

        /// </summary>

        public bool DontLogThisError { get; set; }



        public bool CancelFutureRetries { get; set; }



        public HttpHelperRequestExceptionArgs(WebResponse webResponse, Exception excp, int attempt)

        {

            // By default retries continue and the error is logged.
            this.CancelFutureRetries = false;

            this.DontLogThisError = false;

            this.Attempt = attempt;

            this.WebResponse = webResponse;

            this.Exception = excp;

        }

    }

}
