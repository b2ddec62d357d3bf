/*
 * Extension helpers that classify the caller held in an ICallContext and turn a context back into
 * outgoing request headers. The constants name the placeholder and service-account identities that
 * the checks and AsHeaders compare against. The anonymous and service-account checks compare the
 * directory exactly and the user id prefix case-insensitively. AsHeaders is the outbound
 * counterpart of CallContextInitializerExtensions.Initialize and writes the same X-Garvovex header
 * names that it reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.Proxy;
using SelneTro.Common.Communication.Server;
using SelneTro.Common.Exceptions;

namespace SelneTro.Common.Communication.REST.Server
{
    public static class CallContextExtensions
    {
        /// <summary>
        /// Placeholder identity used when a request carries no parsable user header;
        /// CallContext.SetContext writes these same literal values.
        /// </summary>
        public const string NO_USERDIRECTORY = "NONE";
        public const string NO_USERID = "noone";

        public const string ANONYMOUS_USER_PREFIX = "anonymous";

        public const string SERVICE_ACCOUNT_USERDIRECTORY = "INTERNAL";

        public const string BOOTSTRAP_USERID = "bootstrap";

        public const string REPOSITORY_SERVICE_NAME = "Repository";

        public const string PROXY_SERVICE_NAME = "Proxy";

        public const string SCHEDULER_SERVICE_NAME = "Scheduler";

        public const string ENGINE_SERVICE_NAME = "Engine";

        public const string PRINTING_SERVICE_NAME = "Printing";

        public const string HUB_SERVICE_NAME = "Hub";

        public const string REPORTING_SERVICE_NAME = "Reporting";

        public const string QLIKVIEW_SERVICE_NAME = "GarvovexView";

        public const string BROKER_SERVICE_NAME = "Broker";

        public const string API_SERVICE_NAME = "Api";

        public const string CONVERTER_SERVICE_NAME = "Converter";

        public static bool IsAnonymousUser(this ICallContext callContext)
        {   
            return IsAnonymousUser(callContext.UserDirectory, callContext.UserId);
        }

        /// <summary>
        /// The directory check is exact and case-sensitive but the prefix check is not:
        /// ("NONE","Anonymous42") counts as anonymous, while ("none","anonymous42") does not.
        /// </summary>
        public static bool IsAnonymousUser(string userDirectory, string userId)
        {
            return userDirectory == NO_USERDIRECTORY && userId.StartsWith(ANONYMOUS_USER_PREFIX, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsServiceAccount(this ICallContext callContext)
        {
            return IsServiceAccount(callContext.UserDirectory, callContext.UserId);
        }

        /// <summary>
        /// ("INTERNAL","SA_Scheduler") counts as a service account; ("Internal","sa_x") does not,
        /// because == compares ordinally and case-sensitively.
        /// </summary>
        public static bool IsServiceAccount(string userDirectory, string userId)
        {
            return userDirectory == SERVICE_ACCOUNT_USERDIRECTORY && userId.StartsWith("sa_", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// verify if the client has marked the capability as supported;
        /// throws a not implemented error if not
        /// </summary>
        /// <param name="callContext">call context holding the capabilities</param>
        /// <param name="capability">name of capability test</param>
        public static void VerifyCapabilityEnabled(this ICallContext callContext, string capability)
        {
            if (!callContext.CapabilityEnabled(capability))
            {
                throw BackendException.NotImplemented(() => Format.AsInvariant($"{capability} not implemented"));
            }
        }
        /// <summary>
        /// check if tested capability is enabled
        /// </summary>
        /// <param name="callContext">call context holding the capabilities</param>
        /// <param name="capability">name of capability test</param>
        public static bool CapabilityEnabled(this ICallContext callContext, string capability)
        {
            // Null capabilities mean nothing is enabled; a context filled by
            // CallContext.SetContext holds at least an empty array.
            if (callContext.Capabilities == null) { return false; }
            // Matches case-insensitively, so a request for "Foo" is satisfied by a stored "foo".
            return callContext.Capabilities.Contains(capability, StringComparer.OrdinalIgnoreCase);
        }


        public static IDictionary<string, string> AsHeaders(this ICallContext callContext, IEnumerable<string> except = null)
        {
            IDictionary<string, string> headers = new Dictionary<string, string>();
            // A null context gives an empty dictionary instead of throwing.
            if (callContext == null)
            {
                return headers;
            }
            // The user header is skipped when either part equals its placeholder, so directory
            // "NONE" with any id, or any directory with id "noone", sends no user.
            if (callContext.UserDirectory != NO_USERDIRECTORY && callContext.UserId != NO_USERID)
            {
                headers.Add("X-Garvovex-User", HttpConstants.GenerateUserHeaderValue(callContext.UserDirectory, callContext.UserId));
            }
            // Security and trace headers are always added, even when their values are empty.
            headers.Add("X-Garvovex-Security", callContext.Security.ToString(null));
            headers.Add("X-Garvovex-Trace", callContext.TraceValue.ToString());
            if (!string.IsNullOrEmpty(callContext.RequestSequenceId))
            {
                headers.Add("X-Garvovex-RequestSeqId", callContext.RequestSequenceId );
            }
            if (!string.IsNullOrEmpty(callContext.CommandSignature))
            {
                headers.Add("X-Garvovex-CommandSignature", callContext.CommandSignature);
            }
            headers.Add("X-Garvovex-Capabilities", HttpConstants.GenerateCapabilitiesHeaderValue(callContext.Capabilities));
            if (!string.IsNullOrEmpty(callContext.OriginatorContextId)) headers.Add("X-Garvovex-originator", callContext.OriginatorContextId);
            // The proxy id header is always sent, built from Id, Prefix and RouteType, while the
            // session header is sent only when the session is non-empty.
            headers.Add("X-Garvovex-ProxyId", HttpConstants.GenerateProxyHeaderValue(callContext.Proxy.Id, callContext.Proxy.Prefix, callContext.Proxy.RouteType));
            if (!string.IsNullOrEmpty(callContext.ProxySession)) { headers.Add("X-Garvovex-ProxySession", callContext.ProxySession); };
            if (except == null) { return headers; }

            // Keys listed in except are removed only after all headers are built, using that
            // sequence's own Contains.
            return headers.Where(header => !except.Contains(header.Key)).ToDictionary(x => x.Key, x => x.Value);
        }

    }
}
