/*
 * Defines a single method that decrypts a string into a string.
 */
namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IDecrypt
    {
        string Decrypt(string data);
    }
}
