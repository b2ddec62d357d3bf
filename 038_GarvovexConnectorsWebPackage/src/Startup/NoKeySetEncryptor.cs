/*
 * Refuses every encryption request: Encrypt and Decrypt always throw a QwcException carrying
 * KeyState.KeyMessingMessage, so any use of it fails immediately with that message.
 */
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Startup
{
    public sealed class NoKeySetEncryptor : IEncryptor
    {
        public string Encrypt(string data)
        {
            throw new QwcException(KeyState.KeyMessingMessage);
        }

        public string Decrypt(string data)
        {
            throw new QwcException(KeyState.KeyMessingMessage);
        }
    }
}
