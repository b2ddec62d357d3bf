/*
 * Pass-through encryptor: Encrypt and Decrypt both return their input unchanged, so a round trip
 * gives back the same string.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Implementations
{
    public class NullEncryptor : IEncryptor
    {
        public string Decrypt(string data)
        {
            return data;
        }

        public string Encrypt(string data)
        {
            return data;
        }
    }
}
