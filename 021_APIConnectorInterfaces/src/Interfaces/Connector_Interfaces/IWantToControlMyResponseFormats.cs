/*
 * Lets a connector report its default response format, which may be null.
 */
namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IWantToControlMyResponseFormats : IAmAnInterfaceWhichCanBeAppliedToAConnector
    {
        eResponseFormat? GetDefaultResponseFormat();
    }
}
