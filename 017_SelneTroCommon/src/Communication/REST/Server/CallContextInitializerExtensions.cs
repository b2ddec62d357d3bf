/*
 * Builds a call context from incoming request data, either by copying another ICallContext or by
 * reading the X-Garvovex request headers. The header path picks one of three initializer
 * overloads. The choice depends on whether the user header parses and whether a service account
 * supplies an extended user identity. The overload that takes an IHttpListenerRequestWrapper reads
 * that request's headers and also keeps the request on the context.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.Proxy;
using SelneTro.Common.Communication.Server;
using static SelneTro.Common.Communication.REST.Server.CallContext;

namespace SelneTro.Common.Communication.REST.Server
{
    public static class CallContextInitializerExtensions
    {
        public static void Initialize(this ICallContextInitializer initializer, ICallContext callContext)
        {
            // UserName and UserAttributes are not passed, so the target gets "" and null for them.
            // The copied capabilities already include the permanent set, and the Union in
            // SetContext keeps them free of duplicates.
            initializer.Initialize(callContext.Security, callContext.TraceValue, callContext.UserDirectory, callContext.UserId, callContext.Proxy, callContext.HttpRequest, callContext.Capabilities,callContext.RequestSequenceId,callContext.CommandSignature,callContext.OriginatorContextId);
        }

        public static void Initialize(this ICallContextInitializer initializer, NameValueCollection requestHeaders, IHttpListenerRequestWrapper httpRequest = null)
        {
            // Headers that are absent read as null, and those nulls flow into the parse helpers
            // and overloads below.
            var extendedUserInfo = requestHeaders["X-Garvovex-ExtendedUserInfo"];
            var user = requestHeaders["X-Garvovex-User"];
            var security = requestHeaders["X-Garvovex-Security"];
            var trace = requestHeaders["X-Garvovex-Trace"];
            var requestSeqId = requestHeaders["X-Garvovex-RequestSeqId"];
            var commandSignature = requestHeaders["X-Garvovex-CommandSignature"];
            var capabilities = requestHeaders["X-Garvovex-Capabilities"];
            var originatorContextId = requestHeaders["X-Garvovex-originator"];
            // Proxy data comes from the headers in every branch below.
            var proxyHeader = new ProxyInformation(requestHeaders);

            var userHeaderParsed = HttpConstants.ParseUserHeaderValue(user, out string userDirectory, out string userId);
            string userDirectoryFromHeader = default, userIdFromHeader = default, userNameFromHeader = default;
            IEnumerable<string> userAttributesFromHeader = default;
            // Extended user info is used only when the user header parses, the user is a
            // service account, and the extended header parses. The identity it carries then
            // replaces the one in the user header.
            if (!string.IsNullOrEmpty(extendedUserInfo) && userHeaderParsed && CallContextExtensions.IsServiceAccount(userDirectory, userId) && HttpConstants.ParseExtendedUserInfoHeaderValue(extendedUserInfo, out userDirectoryFromHeader, out userIdFromHeader, out userNameFromHeader, out userAttributesFromHeader))
            {
                initializer.Initialize(security, new TraceValue(trace), proxyHeader, (userDirectoryFromHeader, userIdFromHeader, userNameFromHeader, userAttributesFromHeader), httpRequest, capabilities, requestSeqId,commandSignature, originatorContextId);
            }
            else
            {
                // When the user header does not parse, the trace header, request sequence id and
                // command signature are ignored. A new TraceValue is created instead, and the
                // identity becomes the "NONE"/"noone" placeholder.
                if (userHeaderParsed) { initializer.Initialize(security, new TraceValue(trace), userDirectory, userId, proxyHeader, httpRequest, capabilities, requestSeqId, commandSignature, originatorContextId); }
                else { initializer.Initialize(security, new TraceValue(), proxyHeader, httpRequest, capabilities, originatorContextId); }
            }
        }

        public static void Initialize(this ICallContextInitializer initializer, IHttpListenerRequestWrapper httpRequest)
        {
            // Headers must be non-null. The wrapper is passed on so that HttpRequest is set on the
            // context.
            initializer.Initialize(httpRequest.Headers, httpRequest);
        }
    }
}
