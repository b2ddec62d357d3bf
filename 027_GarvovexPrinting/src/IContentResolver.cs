/*
 * Takes content requests one at a time or in batches, and also takes content responses.
 */
using System.Collections.Generic;

namespace Garvovex.Printing
{
	public interface IContentResolver
	{
		void Process(IContentRequest request);
		void Process(IEnumerable<IContentRequest> requests);
		void ProcessResponse(IContentResponse response);
	}
}
