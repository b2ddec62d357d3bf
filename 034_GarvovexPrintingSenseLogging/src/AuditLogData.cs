/*
 * Builds one audit log record from a request's call context and HTTP message. The constructor
 * passes the proxy session and the column list to the LogData base. It then fills the user,
 * directory, proxy and sequence columns from the call context when there is one. The client IP and
 * object id are set in every case. The IP comes from GetClientIp, which tries the web-hosted
 * context, then the self-hosted remote endpoint property, then the ambient HttpContext.
 */
using System.Net.Http;
using System.ServiceModel.Channels;
using System.Web;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Common.Logging;

namespace Garvovex.Printing.Sense.Logging
{
    public class AuditLogData : LogData
    {
        private const string USER_DIRECTORY = "UserDirectory";

        // ReSharper disable once InconsistentNaming
        private const string USER_ID = "UserId";

        // ReSharper disable once InconsistentNaming
        private const string IP_ADDRESS = "IpAddress";

        // ReSharper disable once InconsistentNaming
        private const string PROXY_ID = "Proxyid";

        // ReSharper disable once InconsistentNaming
        private const string PROXY_PREFIX = "ProxyPrefix";

        // ReSharper disable once InconsistentNaming
        private const string REQUEST_SEQUENCE_ID = "RequestSequenceId";

        private const string OBJECT_ID = "ObjectId";

        /// <summary>
        /// Column names handed to the LogData base constructor, in this order.
        /// </summary>
        private static readonly string[] _columns = new[]
        {
            USER_DIRECTORY,
            USER_ID,
            IP_ADDRESS,
            REQUEST_SEQUENCE_ID,
            PROXY_PREFIX,
            PROXY_ID
        };

        public AuditLogData(ICallContext callContext, string objId, HttpRequestMessage request)
            : base(GetProxySessionId(callContext), _columns)
        {
            // With a null call context, none of the five context-derived columns is assigned here;
            // only the IP and object id are set.
            if (callContext != null)
            {
                this[USER_ID] = callContext.UserId;
                this[USER_DIRECTORY] = callContext.UserDirectory;
                // Format "N" writes the proxy Guid as 32 hex digits without hyphens.
                this[PROXY_ID] = callContext.Proxy.Id.ToString("N");
                this[PROXY_PREFIX] = callContext.Proxy.Prefix;
                this[REQUEST_SEQUENCE_ID] = callContext.RequestSequenceId;
            }

            this[IP_ADDRESS] = GetClientIp(request);
            this[OBJECT_ID] = objId;
        }

        /// <summary>
        /// The first source found wins, so a web-hosted context takes priority over the remote
        /// endpoint property. The method returns null for a null request or when none of the three
        /// sources exists.
        /// </summary>
        private string GetClientIp(HttpRequestMessage request)
        {
            if (request == null)
            {
                return null;
            }

            if (request.Properties.ContainsKey("MS_HttpContext"))
            {
                return ((HttpContextWrapper)request.Properties["MS_HttpContext"]).Request.UserHostAddress;
            }

            if (request.Properties.ContainsKey(RemoteEndpointMessageProperty.Name))
            {
                return ((RemoteEndpointMessageProperty)request.Properties[RemoteEndpointMessageProperty.Name]).Address;
            }

            if (HttpContext.Current != null)
            {
                return HttpContext.Current.Request.UserHostAddress;
            }

            return null;
        }

        /// <summary>
        /// This is static because it runs inside the base constructor call, before the instance
        /// exists. A null context gives a null session id.
        /// </summary>
        private static string GetProxySessionId(ICallContext callContext)
        {
            if (callContext == null)
            {
                return null;
            }

            return callContext.ProxySession;
        }
    }
}
