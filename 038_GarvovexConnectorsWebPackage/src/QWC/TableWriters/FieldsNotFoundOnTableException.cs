/*
 * Reports query fields that are missing from a result table, using one message that lists all of
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Exceptions;

namespace Garvovex.Connectors.WebPackage.QWC.TableWriters
{
	public class FieldsNotFoundOnTableException : QwcException
	{
		public FieldsNotFoundOnTableException(IEnumerable<string> missingColumns)
			: base(BuildMessage(missingColumns))
		{
			// Empty by design
		}

		private static string BuildMessage(IEnumerable<string> missingColumns)
		{
			// Example: ["a"] gives "Field a does not exist in results.", and ["a","b"] gives
			// "Fields a,b do not exist in results.". An empty list takes the plural form.
			return missingColumns.Count() == 1
				? $"Field {string.Join(",", missingColumns)} does not exist in results."
				: $"Fields {string.Join(",", missingColumns)} do not exist in results.";
		}
	}
}
