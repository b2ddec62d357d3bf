/*
 * Exposes a nonce string; implementations decide how it is produced.
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
	public interface INonceProvider
	{
		string Nonce { get; }
	}
}
