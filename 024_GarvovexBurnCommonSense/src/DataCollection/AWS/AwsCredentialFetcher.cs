/*
 * Fetches a queue credential by sending a GET to one fixed endpoint through the injected REST
 * client, with an API key header and a JSON Accept header. The sync and async methods build the
 * same headers and differ only in the client call and the return type. Any exception is swallowed
 * and turned into null, so callers must check for null and cannot learn why the fetch failed.
 */
using System;
using System.Collections.Specialized;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.DataCollection.AWS
{
    public class AwsCredentialFetcher
    {
        IRestClient _restClient;

        public AwsCredentialFetcher(IRestClient restClient)
        {
            _restClient = restClient;
        }

        /// <summary>
        /// Returns the deserialized credential, or null if the request or deserialization throws.
        /// </summary>
        public AwsQueueCredential GetCredential()
        {
            try
            {
                var headers = new NameValueCollection
                {
                    { "x-api-key", AwsCredentialConstants.ApiKey },
                    { "Accept", "application/json" }
                };

                return _restClient.GetRest<AwsQueueCredential>(AwsCredentialConstants.CredentialEndpoint, headers);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Awaits inside the try, so faults raised during the asynchronous request are also caught
        /// and returned as null.
        /// </summary>
        public async System.Threading.Tasks.Task<IFetchable> GetAwsQueueCredentialAsync()
        {
            try
            {
                var headers = new NameValueCollection
                {
                    { "x-api-key", AwsCredentialConstants.ApiKey },
                    { "Accept", "application/json" }
                };

                return await _restClient.GetRestAsync<AwsQueueCredential>(AwsCredentialConstants.CredentialEndpoint, headers);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        
    }
}
