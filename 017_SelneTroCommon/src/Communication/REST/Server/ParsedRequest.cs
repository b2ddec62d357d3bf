/*
 * Holds the outcome of matching one request against a ParsedMethod. It starts as a match with no
 * parameter values, and Mismatch turns it into a failure carrying a message. The helper properties
 * read straight through to the wrapped ParsedMethod.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace SelneTro.Common.Communication.REST.Server
{
    [DebuggerDisplay("ParsedMethod: {URITemplate}")]
    public class ParsedRequest
    {
        public ParsedRequest(ParsedMethod parsedMethod)
        {
            Match = true;
            // Values are keyed by the method's ParameterInfo objects.
            ParameterValues = new Dictionary<ParameterInfo, object>();
            ParsedMethod = parsedMethod;
        }

        public bool Match { get; set; }

        public string ErrorMsg { get; set; }

        public Dictionary<ParameterInfo, object> ParameterValues { get; }

        public ParsedMethod ParsedMethod { get; }

        public MethodInfo InvokedTargetMethod { get; set; }

#region Helper Properties

        public MethodInfo Method => ParsedMethod.Method;

        public HTTPMethod HTTPMethod => ParsedMethod.HTTPMethod;

        public string URITemplate => ParsedMethod.URITemplate;

        public bool ResponseIsFile => ParsedMethod.ResponseIsFile;

        /// <summary>
        /// Returns this so a caller can flag the failure and return in one expression.
        /// </summary>
        public ParsedRequest Mismatch(string errorMsg)
        {
            Match = false;
            ErrorMsg = errorMsg;
            return this;
        }
        #endregion
    }
}
