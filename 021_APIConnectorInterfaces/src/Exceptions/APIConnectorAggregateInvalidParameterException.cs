/*
 * Collects several parameter validation failures into one exception. The list is copied once at
 * construction, and Message joins each entry as "key: message", separated by commas.
 */
using System.Collections.Generic;
using System.Linq;

namespace APIConnectorInterfaces.Exceptions
{
	public class APIConnectorAggregateInvalidParameterException : APIConnectorException
	{
		public readonly IReadOnlyList<APIConnectorInvalidParameterException> Exceptions;

		public APIConnectorAggregateInvalidParameterException(object sender, IEnumerable<APIConnectorInvalidParameterException> exceptions) : base("", sender)
		{
			Exceptions = exceptions.ToList();
		}

		public override string Message => "The following parameter validation errors were found: " + string.Join(",", Exceptions.Select(a => a.ParameterKey + ": "+ a.Message));
	}
}
