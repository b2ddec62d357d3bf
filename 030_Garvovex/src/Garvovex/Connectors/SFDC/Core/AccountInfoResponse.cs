/*
 * Maps a response onto objects for a DataContract serializer: the snake_case member names id,
 * user_id and organization_id fill the properties, and a nested urls object with profile, rest,
 * enterprise and partner entries fills Urls.
 */
using System.Runtime.Serialization;

namespace Garvovex.Connectors.SFDC.Core
{
    [DataContract]
    public class AccountInfoResponse
    {
        [DataMember(Name = "id")]
        public string Id { get; set; }
        [DataMember(Name = "user_id")]
        public string UserId { get; set; }
        [DataMember(Name = "organization_id")]
        public string OrganizationId{ get; set; }
        [DataMember(Name = "urls")]
        public Urls Urls { get; set; }
    }

    [DataContract]
    public class Urls
    {
        [DataMember(Name = "profile")]
        public string Profile { get; set; }
        [DataMember(Name = "rest")]
        public string Rest { get; set; }
        [DataMember(Name = "enterprise")]
        public string Enterprise { get; set; }
        [DataMember(Name = "partner")]
        public string Partner { get; set; }
    }

    
}
