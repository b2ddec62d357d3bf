/*
 * Gets a typed value, by key or without one, using the given function to build a default.
 */
using System;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IInMemoryStore
    {
        T Get<T>(string key, Func<T> buildDefaultValue);
        T Get<T>(Func<T> buildDefaultValue);
    }
}
