/*
 * Builds an unsupported-request message naming the table and the connector's type. The extra text
 * is appended in parentheses only when non-empty, with no space before the parenthesis.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

namespace APIConnectorInterfaces.Exceptions
{
	public class APIConnectorUnsupportedTableException : APIConnectorUnsupportedRequestException
	{
		public APIConnectorUnsupportedTableException(IAPIConnector connector, string tableName, string additional = null) : base(
			"Unsupported table " + tableName + " requested of " + connector.GetType().Name +
			(!string.IsNullOrEmpty(additional) ? $"({additional})" : ""), connector)
		{
		}
	}
}
