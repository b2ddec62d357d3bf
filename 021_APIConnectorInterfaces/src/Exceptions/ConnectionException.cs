/*
 * A QwcException subtype for connection failures, with or without a message.
 */
namespace APIConnectorInterfaces.Exceptions
{
	public class ConnectionException : QwcException
    {
		public ConnectionException() { }
		public ConnectionException(string message) : base(message) { }
	}
}
