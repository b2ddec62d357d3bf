/*
 * Holds the API key header value and the endpoint that AwsCredentialFetcher uses for every
 * request.
 */
using System.Security;

namespace Garvovex.Burn.Common.Sense.DataCollection.AWS
{
    public class AwsCredentialConstants
    {
        public const string ApiKey = "<API_KEY>";
        public const string CredentialEndpoint = "https://api.metrics-proxy.example/sqs-proxy/v1/de-senseinstaller-prod-usagemetrics/credentials/";
        
    }
}
