using Newtonsoft.Json;

namespace Garvovex.Connectors.SDK.Common.JSON
{
    /// <summary>JSON in and out; DataContract/DataMember names are honoured.</summary>
    public static class JsonUtils
    {
        public static T ParseJson<T>(this string json)
        {
            // Both directions share one settings object, so a change there alters parsing and
            // output alike.
            return JsonConvert.DeserializeObject<T>(json, Serialization.JsonSettings.Default);
        }

        public static string ToJson(this object value)
        {
            return JsonConvert.SerializeObject(value, Serialization.JsonSettings.Default);
        }
    }
}
