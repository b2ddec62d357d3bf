/*
 * Client response contract that adds id and instance_url members, which GetTokenCommand fills with
 * the encrypted id and the plain instance URL.
 */
using System.Runtime.Serialization;
using Garvovex.Connectors.SDK.Common.OAuth;

namespace Garvovex.Connectors.SFDC.JSON.OAuth
{
    [DataContract]
    public class SFDCOAuthTokenClientResponse : OAuthTokenClientResponse
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }

        [DataMember(Name = "instance_url")]
        public string InstanceUrl { get; set; }
    }
}
