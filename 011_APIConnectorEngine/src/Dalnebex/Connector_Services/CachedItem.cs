/*
 * Immutable cache entry that pairs a string payload with its creation time; both are fixed at
 * construction and exposed read-only through ICachedItem.
 */
using System;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    public class CachedItem : ICachedItem
    {
        public CachedItem(DateTime createdAt, string data)
        {
            CreatedAt = createdAt;
            Data = data;
        }

        public DateTime CreatedAt { get;  }

        public string Data { get; }
    }
}
