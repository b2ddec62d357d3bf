/*
 * Defines Json.NET serialization contracts: flags for the context an object is serialized in, an
 * interface for objects that carry those flags, and a serializer. The serializer's overloads
 * accept a target Type, a contract resolver, settings, a default object or an IObjectCreator.
 */
namespace SelneTro.Common.Serialization
{
    using System;
    using SelneTro.Common.Communication.REST.Server;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Serialization;

    /// <summary>
    /// The members are distinct powers of two under [Flags], so they combine; for example,
    /// ServiceAccount | TransactionItem is 5, and None (0) means no flag is set.
    /// </summary>
    [Flags]
    public enum SerializationContextFlags
    {
        None = 0,
        ServiceAccount = 1,
        CreateOnCentralNode = 2,
        TransactionItem = 4
    }

    public interface ISerializableObject
    {
        SerializationContextFlags SerializationContext { get; set; }
    }

    public interface ISerializer
    {
        string Serialize(object value);

        string Serialize<T>(object value);

        string Serialize(object value, Type type);

        string Serialize(object value, JsonSerializerSettings serializerSettings);

        string Serialize(object value, IContractResolver contractResolver);

        string Serialize(object value, Type type, IContractResolver contractResolver);

        string Serialize(object value, Type type, IContractResolver contractResolver, JsonSerializerSettings serializerSettings);

        object Deserialize(string value, Type type);

        object Deserialize(string value, Type type, JsonSerializerSettings serializerSettings);

        T Deserialize<T>(string value);

        T Deserialize<T>(string value, JsonSerializerSettings serializerSettings);

        object Deserialize(string value, object defaultObject);

        object Deserialize(string value, Type type, IObjectCreator objectCreator);
    }
}
