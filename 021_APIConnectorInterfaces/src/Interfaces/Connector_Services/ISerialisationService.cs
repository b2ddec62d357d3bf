/*
 * Gets, saves and removes typed objects by string key. Gets return a SerialisationServiceResult,
 * and removes return a bool.
 */
namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface ISerialisationService
    {
       
       

        SerialisationServiceResult<T> GetObject<T>(string key);

        void SaveObject<T>(string key, T obj);

        bool RemoveObject<T>(string key);
    }
}
