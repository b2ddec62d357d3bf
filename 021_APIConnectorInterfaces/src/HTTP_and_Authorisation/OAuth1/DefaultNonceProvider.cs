/*
 * Supplies a fresh 32-length nonce from the security helper on each read.
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    public class DefaultNonceProvider : INonceProvider
    {
        public string Nonce => Helpers.Security.GenerateNonce(32);
    }
}
