/*
 * Defines a single method that encrypts a string into a string.
 */
namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IEncrypt
    {
        string Encrypt(string data);
    }
}
