/*
 * Lets a connector return its API quota as an APIQuotaInfo.
 */
namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IProvideAPIQuotaInfo
    {
        APIQuotaInfo GetAPIQuotaInfo();
    }
}
