using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// A data connection of an app: a name, a type ("folder", ...) and the string the type reads,
    /// e.g. a folder path.
    /// </summary>
    [ValueClass]
    public class Connection
    {
        [JsonProperty("qId")]
        public string Id { get; set; }

        [JsonProperty("qName")]
        public string Name { get; set; }

        [JsonProperty("qConnectionString")]
        public string ConnectionString { get; set; }

        [JsonProperty("qType")]
        public string Type { get; set; }

        [JsonProperty("qUserName")]
        public string UserName { get; set; }

        [JsonProperty("qPassword")]
        public string Password { get; set; }

        [JsonProperty("qModifiedDate")]
        public string ModifiedDate { get; set; }

        [JsonProperty("qMeta")]
        public NxMeta Meta { get; set; }

        [JsonProperty("qLogOn")]
        public string LogOn { get; set; }
    }
}
