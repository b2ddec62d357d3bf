/*
 * Wraps a JSON-RPC error object in a ServerException whose message combines the caller's text with
 * the error's code, message and parameter, keeping the error itself for callers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Remoting;
using Newtonsoft.Json;

namespace SelneTro.JsonRpc
{
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1032:ImplementStandardExceptionConstructors")]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
    public class MethodInvocationException : ServerException
    {
        /// <summary>
        /// error must not be null, since its members are read while building the message; e.g.
        /// "Call failed" with code 2, message "Not found" and parameter "x" gives "Call failed
        /// [2]:Not found(x)".
        /// </summary>
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.String.Format(System.String,System.Object[])")]
        public MethodInvocationException(string message, Error error)
            : base(string.Format("{0} [{3}]:{1}({2})", message, error.Message, error.Parameter, error.Code))
        {
            InvocationError = error;
        }

        public Error InvocationError { get; }

        /// <summary>
        /// Builds a fresh single-entry dictionary on every read, so writes to it do not persist
        /// between reads.
        /// </summary>
        public override IDictionary Data => new Dictionary<string, Error>
        {
            {"Error", InvocationError}
        };

        public class Error
        {
            public Error(int errorCode = 0, string message = "", string parameter = "")
            {
                Code = errorCode;
                Message = message;
                Parameter = parameter;
            }

            [JsonProperty("code")]
            public int Code { get; set; }

            [JsonProperty("message")]
            public string Message { get; set; }

            [JsonProperty("parameter")]
            public string Parameter { get; set; }
        }
    }
}
