/*
 * Data contract whose DataMember names give the JSON keys queueUrl, region, accessKeyId,
 * secretAccessKey and sessionToken.
 */
using System.Runtime.Serialization;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Sense.DataCollection.AWS
{
    [DataContract]
    public class AwsQueueCredential :GenericCredential
    {
        [DataMember(Name = "queueUrl")]
        public string QueueUrl { get; set; }

        [DataMember(Name = "region")]
        public string Region { get; set; }

        [DataMember(Name = "accessKeyId")]
        public string AccessKeyId { get; set; }

        [DataMember(Name = "secretAccessKey")]
        public string SecretAccessKey { get; set; }

        [DataMember(Name = "sessionToken")]
        public string SessionToken { get; set; }
    }
}
