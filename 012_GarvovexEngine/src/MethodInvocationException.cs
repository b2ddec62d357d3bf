/*
 * Extends the JSON-RPC method invocation exception so that its stored error is this engine's Error
 * subtype, which exposes the numeric code as an NxLocalizedErrorCode.
 */
using System;
using Newtonsoft.Json;
using SelneTro.JsonRpc;

namespace Garvovex.Engine
{
    [Serializable]
    public class MethodInvocationException : SelneTro.JsonRpc.MethodInvocationException
    {
        /// <summary>
        /// A null error stays null; an error that is already the subclass is kept as it is, and any
        /// other is copied into a new Error with the same code, message and parameter.
        /// </summary>
        public MethodInvocationException(string message, SelneTro.JsonRpc.MethodInvocationException.Error error)
            : base(message, error == null ? null : (error as Error ?? new Error(error)))
        {
        }

        public new Error InvocationError
        {
            // The constructor stores a base Error as this subclass, so the cast holds.
            get { return (Error) base.InvocationError; }
        }

        public class Error : SelneTro.JsonRpc.MethodInvocationException.Error
        {
            public Error(NxLocalizedErrorCode code = NxLocalizedErrorCode.LOCERR_GENERIC_OK, string message = "",
                string parameter = "")
                : base((int) code, message, parameter)
            {
            }

            internal Error(SelneTro.JsonRpc.MethodInvocationException.Error e) : base(e.Code, e.Message, e.Parameter)
            {
            }

            /// <summary>
            /// Casts the base integer code to the enum, so a code with no named member still
            /// converts to an unnamed value; JsonIgnore keeps this alias out of serialization.
            /// </summary>
            [JsonIgnore]
            public new NxLocalizedErrorCode Code
            {
                get { return (NxLocalizedErrorCode) base.Code; }
            }
        }
    }
}
