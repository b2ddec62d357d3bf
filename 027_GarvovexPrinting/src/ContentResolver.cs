using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Printing
{
	/// <summary>
	/// The tree transformation's content resolver: each request, and each response handed back here (a timeout),
	/// goes to the resolver of its connection string.
	/// </summary>
	public class ContentResolver : IContentResolver
	{
		private readonly IContentNodeResolverFactory _resolverFactory;

		public ContentResolver(IContentNodeResolverFactory resolverFactory)
		{
			_resolverFactory = resolverFactory;
		}

		public void Process(IContentRequest request)
		{
			_resolverFactory.Get(request.ConnectionString).Process(request);
		}

		public void Process(IEnumerable<IContentRequest> requests)
		{
			foreach (var requestsOfConnection in requests.GroupBy(r => r.ConnectionString ?? string.Empty))
				_resolverFactory.Get(requestsOfConnection.Key).Process(requestsOfConnection);
		}

		public void ProcessResponse(IContentResponse response)
		{
			_resolverFactory.Get(response.ConnectionString).ProcessResponse(response);
		}
	}
}
