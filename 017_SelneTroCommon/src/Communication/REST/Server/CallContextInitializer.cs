/*
 * Fills a shared ICallContext, supplied at construction, by forwarding each Initialize overload to
 * the matching SetContext overload. Overloads that take no user name or attributes pass "" and
 * null for them, so any name or attributes set by an earlier call are overwritten.
 */
using System.Collections.Generic;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Communication.Proxy;
using SelneTro.Common.Communication.Server;

namespace SelneTro.Common.Communication.REST.Server
{
    public class CallContextInitializer : ICallContextInitializer
    {
        /// <summary>
        /// Every Initialize call changes this one instance, so readers see the values from the most
        /// recent call.
        /// </summary>
        private readonly ICallContext _callContext;

        public CallContextInitializer(ICallContext callContext)
        {
            _callContext = callContext;
        }

        public void Initialize(string security, TraceValue traceValue, CallContext.ProxyInformation proxy, IHttpListenerRequestWrapper httpRequest = null, string capabilities = null, string originatorContextId = "")
        {
            // Uses the SetContext overload without user data, so the context gets the
            // "NONE"/"noone" placeholder identity.
            _callContext.SetContext(security, traceValue, proxy, httpRequest, capabilities, originatorContextId);
        }

        public void Initialize(string security, TraceValue traceValue, string userDirectory, string userId, CallContext.ProxyInformation proxy, IHttpListenerRequestWrapper httpRequest = null, string capabilities = null, string requestSeqId = "", string commandSignature = "", string originatorContextId = "")
        {
            _callContext.SetContext(security, traceValue, userDirectory, userId, proxy, httpRequest, capabilities,requestSeqId,commandSignature, originatorContextId, "",null);
        }

        /// <summary>
        /// Takes the identity as one tuple, which the header path uses when extended user info
        /// replaces the header user. It is the only overload here that forwards a user name and
        /// attributes.
        /// </summary>
        public void Initialize(string security, TraceValue traceValue, CallContext.ProxyInformation proxy, (string userDirectory, string userId, string userName, IEnumerable<string> userAttributes) userInfo, IHttpListenerRequestWrapper httpRequest = null, string capabilities = null, string requestSeqId = "", string commandSignature = "", string originatorContextId = "")
        {
            var (userDirectory, userId, userName, userAttributes) = userInfo;
            _callContext.SetContext(security, traceValue, userDirectory, userId, proxy, httpRequest, capabilities, requestSeqId,commandSignature, originatorContextId,userName,userAttributes);
        }

        /// <summary>
        /// Accepts security and capabilities that are already parsed, so nothing is parsed again;
        /// the copy-from-context extension uses this overload.
        /// </summary>
        public void Initialize(CallContext.CallContextSecurity security, TraceValue traceValue, string userDirectory, string userId, CallContext.ProxyInformation proxy, IHttpListenerRequestWrapper httpRequest = null, IEnumerable<string> capabilities = null, string requestSeqId = "", string commandSignature = "", string originatorContextId = "")
        {
            _callContext.SetContext(security, traceValue, userDirectory, userId, proxy, httpRequest, capabilities, requestSeqId,commandSignature, originatorContextId,"",null);
        }
    }
}
