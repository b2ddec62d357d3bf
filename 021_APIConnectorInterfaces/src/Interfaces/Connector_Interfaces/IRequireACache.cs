/*
 * Lets a connector say whether it needs a cache, and return a description of how it uses the
 * cache, typed as object.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IRequireACache
    {
        bool NeedCache { get; }

       object GetCacheUsageDescription();

    }
}
