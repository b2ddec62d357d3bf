using Newtonsoft.Json;

namespace Garvovex.Connectors.SDK.Common.Serialization
{
    /// <summary>The settings every JSON request and reply of the SDK is written and read with.</summary>
    public static class JsonSettings
    {
        public static readonly JsonSerializerSettings Default = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            Converters = { new DataContracts.PropertyJsonConverter() },
        };
    }
}
