namespace APIConnectorInterfaces.Exceptions
{
	/// <summary>
	/// Exception thrown when an API Connector needs to retrieve rows from some data based on some conditions and no results satisfy those conditions
	/// </summary>
	public class APIConnectorNoRowsException : APIConnectorException
	{
		/// <summary>
		/// The message is fixed as "No rows returned."
		/// </summary>
		public APIConnectorNoRowsException(object sender) : base("No rows returned.", sender)
		{
		}
	}
}
