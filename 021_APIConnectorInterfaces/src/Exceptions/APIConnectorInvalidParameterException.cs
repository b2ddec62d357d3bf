namespace APIConnectorInterfaces.Exceptions
{
	/// <summary>
	/// An exception to indicate that a request to Garvovex Sense was invalid.
	/// Represents an exception that occurs due to user error when creating parameters, such that API calls would fail
	/// Such exceptions usually indicate that the connector cannot run until the issue with the parameters is resolved
	/// </summary>
	public class APIConnectorInvalidParameterException : APIConnectorException
	{
		public readonly string ParameterKey;

		/// <summary>
		/// The message and the detailed message can differ here. The constructor below uses one
		/// text for both.
		/// </summary>
		public APIConnectorInvalidParameterException(string message, string detailedMessage, string parameterKey, object sender) : base(message, detailedMessage, sender)
		{
			ParameterKey = parameterKey;
		}

		public APIConnectorInvalidParameterException(string messageAndDetailedMessage, string parameterKey, object sender) : base(messageAndDetailedMessage, messageAndDetailedMessage, sender)
		{
			ParameterKey = parameterKey;
		}
	}
}
