/*
 * Grades a client notification. StringEnumConverter uses the EnumMember values, so Fatal is
 * written in JSON as the lowercase "fatal".
 */
namespace SelneTro.Communication.Communication.Proxy
{
    using System.Runtime.Serialization;

    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;

    [DataContract(Name = "severity")]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ClientNotificationSeverity
    {
        [EnumMember(Value = "notice")]
        Notice,

        [EnumMember(Value = "warning")]
        Warning,

        [EnumMember(Value = "fatal")]
        Fatal
    }
}
