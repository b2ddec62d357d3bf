/*
 * Wraps REST calls that the printing engine makes to the local repository and broker services.
 * Each public call picks a service URI and a user, either the fixed internal service account or
 * the caller taken from the call context, and then goes through RestCall. RestCall logs the
 * request, builds a client from the factory and runs a caller-supplied delegate. RestJsonCall and
 * RestJsonGetCall turn a string reply into a typed object and fall back to the type's default when
 * the reply is null or cannot be deserialized. The download methods report bytes or exceptions
 * through callbacks instead of return values, and UserExtensions supplies the user label used in
 * log lines.
 */
using System;
using Garvovex.Printing.Sense.Domain.Model;

namespace Garvovex.Printing.Sense.Repository
{
    using System.IO;
    using System.Runtime.InteropServices;
    using SelneTro.Common;
    using SelneTro.Common.Communication.REST.Client;
    using SelneTro.Common.Communication.REST.Server;
    using SelneTro.Common.Exceptions;
    using SelneTro.Common.Security;
    using SelneTro.Communication.Communication;
    using SelneTro.Communication.Security.Certificates;
    using SelneTro.Logging;
    using Garvovex.Printing.Sense.Logging;

    public class LocalRepositoryClient : ILocalRepositoryClient
    {
        /// <summary>
        /// Fixed identity with directory "INTERNAL", used for calls made on the service's own
        /// behalf: settings, node configuration, notification handling and broker downloads.
        /// </summary>
        public static readonly User PrintingServiceUser = new User
        {
            UserDirectory = "INTERNAL",
            UserId = CommunicationConstants.GetServiceAccountUserId(SelneTroService.Printing)
        };

        /// <summary>
        /// Resolved once through reflection to the enclosing type and passed to the logger as its
        /// source.
        /// </summary>
        private static readonly Type DeclaringType = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;

        private readonly ILocalNode _localNode;
        private readonly IBaseRESTClientFactory _restFactory;
        private readonly IQSLog _systemLog;

        public LocalRepositoryClient(IQSLogManager logManager, ILocalNode localNode, IBaseRESTClientFactory restFactory,
            ISecuritySetup securitySetup)
        {
            this._localNode = localNode;
            this._restFactory = restFactory;
            // Only the node, the REST factory and the logger are kept, so every call logs under
            // the printing-engine facility.
            this._systemLog = logManager.GetLogger(Facility.PrintingEngine, DeclaringType);
        }

        /// <summary>
        /// Read on each use, so the next call picks up any change in the node's repository address.
        /// </summary>
        private Uri LocalRepository => this._localNode.LocalRepository;

        #region " REST Calls"

        public TempContent CreateTempContentFolder(string fileName, User owner, ICallContext callContext)
        {
            // Posts with no body; the reply is deserialized into TempContent, or the default value
            // comes back if the reply is empty or unparsable.
            var endpoint = "/qrs/tempcontent/create?filename=" + fileName + "&serveonce=false";
            return this.RestJsonCall<TempContent>(this.LocalRepository, endpoint, owner, callContext,
                client => client.Post(endpoint, null, null));
        }

        public PrintingService FetchPrintingSettings()
        {
            return this.RestJsonGetCall<PrintingService>(this.LocalRepository, "/qrs/printingservice/local",
                PrintingServiceUser);
        }

        public void DownloadDataAsyncFromRepository(ICallContext callContext, string resourcePath,
            Action<byte[]> successCallback, Action<Exception> exceptionCallback)
        {
            // The request runs as the caller, built from the call context's directory and user id,
            // and the context is also forwarded to the client factory.
            var user = new User {UserDirectory = callContext.UserDirectory, UserId = callContext.UserId};

            this.DownloadDataAsync(this.LocalRepository, resourcePath, user, callContext, successCallback,
                exceptionCallback);
        }

        public void DownloadDataAsyncFromBroker(string resourcePath, Action<byte[]> successCallback,
            Action<Exception> exceptionCallback)
        {
            // Broker downloads use the service account and pass no call context.
            this.DownloadDataAsync(this._localNode.LocalBroker, resourcePath, PrintingServiceUser, null, successCallback,
                exceptionCallback);
        }

        public void DownloadDataAsync(Uri serviceUri, string resourcePath, User user, ICallContext callContext,
            Action<byte[]> successCallback, Action<Exception> exceptionCallback)
        {
            var endpoint = $"{resourcePath}";
            try
            {
                IBaseRESTClient client;
                // Any failure is caught and handed to exceptionCallback, including the null-stream
                // exception below and errors that RestCall logs and rethrows. An exception thrown
                // by successCallback itself also lands in exceptionCallback.
                var data = this.RestCall(serviceUri, endpoint, user, callContext,
                    c =>
                    {
                        var response = c.Get(endpoint, (string)null, null);
                        if (response.ResponseStream == null)
                        {
                            throw new RESTClientException(() => "REST call failed", (RestResponse)response);
                        }

                        // The buffer is sized from the stream's Length. Convert.ToInt32 throws
                        // OverflowException for lengths above int.MaxValue, and that exception
                        // reaches exceptionCallback.
                        var length = Convert.ToInt32(response.ResponseStream.Length);
                        var buffer = new byte[length];
                        response.ResponseStream.Read(buffer, 0, length);
                        return buffer;
                    }, out client);
                successCallback(data);
            }
            catch (Exception e)
            {
                exceptionCallback(e);
            }
        }

        public ServerNodeConfiguration FetchServerNodeCofiguration(Guid id)
        {
            // The reply goes through RestJsonGetCall, so a missing body or an unparsable reply
            // yields the default value instead of an exception.
            return this.RestJsonGetCall<ServerNodeConfiguration>(this.LocalRepository,
                $"qrs/servernodeconfiguration/{id}", PrintingServiceUser);
        }

        public NotificationReturnValue RegisterNotificationEndpoint(string name, string callbackUri)
        {
            var endpoint = "qrs/notification?name=" + name;
            // The name goes into the query string and callbackUri is sent as the POST body.
            return this.RestJsonCall<NotificationReturnValue>(this.LocalRepository, endpoint, PrintingServiceUser,
                null, client => client.Post(endpoint, callbackUri, null));
        }

        public void UnregisterNotificationHandle(string handle)
        {
            var endpoint = "qrs/notification?handle=" + handle;
            this.RestJsonCall<object>(this.LocalRepository, endpoint, PrintingServiceUser, null, client =>
            {
                // The delete is asynchronous, so this event blocks the delegate until either
                // callback fires; both the success and the error path set it.
                var responded = new System.Threading.ManualResetEventSlim(false);
                client.DeleteAsync(endpoint, () =>
                {
                    responded.Set();
                }, ex =>
                {
                    this._systemLog.ErrorFormat("Error in rest call with endpoint {0}: {1}", endpoint, ex);
                    responded.Set();
                });

                // Waits at most 10 seconds. A timeout is only logged, and the call then returns
                // normally. Because the delegate returns null, RestJsonCall skips deserialization.
                if (!responded.Wait(TimeSpan.FromSeconds(10)))
                {
                    this._systemLog.ErrorFormat("Error in rest call with endpoint {0}: the endpoint did not respond within {1} secs",
                        endpoint, 10);
                }
                return null;
            });
        }

        #endregion

        #region " REST Methods"

        /// <summary>
        /// The delegate returns the raw response string. Transport errors are rethrown by RestCall,
        /// while deserialization errors here are only logged at debug level and become default(TR).
        /// For example, if the endpoint answers with an HTML page, Deserialize throws and the
        /// caller receives default(TR).
        /// </summary>
        private TR RestJsonCall<TR>(Uri serviceUri, string endpoint, User user, ICallContext callContext,
            Func<IBaseRESTClient, string> restCall)
        {
            IBaseRESTClient client;
            var dataResult = this.RestCall(serviceUri, endpoint, user, callContext, restCall, out client);

            try
            {
                if (dataResult != null)
                {
                    return (TR) client.Deserialize(dataResult, typeof(TR));
                }
            }
            catch (Exception e)
            {
                this._systemLog.DebugFormat(
                    "Deserializing answer [{0}] from endpoint {1}; probably due to endpoint not ready yet and sending webpage back; error: [{2}]",
                    dataResult, endpoint, e.Message);
            }

            return default(TR);
        }

        /// <summary>
        /// Same flow as RestJsonCall, but it issues the GET itself and reads the whole response
        /// stream as text. A null stream gives null, which skips deserialization and yields
        /// default(TR).
        /// </summary>
        private TR RestJsonGetCall<TR>(Uri serviceUri, string endpoint, User user)
        {
            IBaseRESTClient client;
            var dataResult = this.RestCall<string>(serviceUri, endpoint, user, null,
                c =>
                {
                    var response = c.Get(endpoint, (string)null, null);
                    if (response.ResponseStream == null)
                    {
                        return null;
                    }
                    // Disposing the StreamReader also closes the response stream.
                    using (var reader = new StreamReader(response.ResponseStream))
                    {
                        return reader.ReadToEnd();
                    }
                }, out client);

            try
            {
                if (dataResult != null)
                {
                    return (TR)client.Deserialize(dataResult, typeof(TR));
                }
            }
            catch (Exception e)
            {
                this._systemLog.DebugFormat(
                    "Deserializing answer [{0}] from endpoint {1}; probably due to endpoint not ready yet and sending webpage back; error: [{2}]",
                    dataResult, endpoint, e.Message);
            }

            return default(TR);
        }

        /// <summary>
        /// Shared core of every call. The client is returned through the out parameter so that
        /// callers can deserialize with the same client that made the request.
        /// </summary>
        private TR RestCall<TR>(Uri serviceUri, string endpoint, User user, ICallContext callContext,
            Func<IBaseRESTClient, TR> restCall, out IBaseRESTClient client)
        {
            var requestMessage = string.Format(System.Globalization.CultureInfo.InvariantCulture,
                "Calling uri '{0}' with endpoint '{1}' for user <{2}>", serviceUri, endpoint, user.ToFullName());
            this._systemLog.DebugFormat(requestMessage);
            var result = default(TR);
            // Assigned before the try so the out parameter is definitely set. Because exceptions
            // are rethrown, callers only use the client after a successful call.
            client = null;
            try
            {
                client = this._restFactory.Create(serviceUri, user.UserDirectory, user.UserId, callContext);

                result = restCall(client);
            }
            catch (Exception e)
            {
                // Logged at error level, then rethrown with a bare throw, which keeps the original
                // stack trace.
                this._systemLog.Error(requestMessage + " failed", e);
                throw;
            }

            return result;
        }

        #endregion
    }

    public static class UserExtensions
    {
        /// <summary>
        /// Example: directory "internal" and id "SA_Printing" give "INTERNAL\sa_printing". A null
        /// user gives an empty string, and null or empty parts give empty segments, so a user with
        /// both parts empty gives just "\".
        /// </summary>
        public static string ToFullName(this User user)
        {
            if (user == null)
            {
                return string.Empty;
            }
            var userDirectory = string.IsNullOrEmpty(user.UserDirectory)
                ? string.Empty
                : user.UserDirectory.ToUpperInvariant();
            var userId = string.IsNullOrEmpty(user.UserId) ? string.Empty : user.UserId.ToLowerInvariant();
            return userDirectory + "\\" + userId;
        }
    }
}
