/*
 * Lets a connector report its ePriceBand. Medium and Advanced are aliases of Standard and Premium.
 */
namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IPriceBand
    {
        ePriceBand GetPriceBand();
    }

    public enum ePriceBand
    {
        NotSet,
        TestOnly,
        Alpha,
        Beta,
        Standard,
        Premium,
        Medium = Standard,
        Advanced = Premium
    }
}
