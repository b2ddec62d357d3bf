/*
 * Signals a request that a connector cannot serve, carrying the sender and optional extra
 * information.
 */
namespace APIConnectorInterfaces.Exceptions
{
	public class APIConnectorUnsupportedRequestException : APIConnectorException
	{
		public APIConnectorUnsupportedRequestException(string message, object sender, AdditionalInfo additional = null) : base(message, sender, additional)
		{
		}
	}
}
