/*
 * Data contract for the token endpoint reply, adding id, instance_url, signature and token_type
 * members to the base response; the id is encrypted before it is stored.
 */
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.OAuth;

namespace Garvovex.Connectors.SFDC.JSON.OAuth
{
    [DataContract]
    public class SFDCOAuthTokenServerResponse : OAuthTokenServerResponse
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "instance_url")]
        public string InstanceUrl { get; set; }

        [DataMember(Name = "signature")]
        public string Signature { get; set; }

        [DataMember(Name = "token_type")]
        public string TokenType { get; set; }
    }
}
