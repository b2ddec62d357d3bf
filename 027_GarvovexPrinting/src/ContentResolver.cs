using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Printing
{
	/// <summary>
	/// The tree transformation's content resolver: each request goes to the resolver of its connection
	/// string, and responses handed back here (timeouts) go to the tree transformation.
	/// </summary>
	public class ContentResolver : IContentResolver
	{
		private readonly IContentNodeResolverFactory _resolverFactory;
		private readonly Lazy<ITreeTransformationService> _treeTransformationService;

		public ContentResolver(IContentNodeResolverFactory resolverFactory, Lazy<ITreeTransformationService> treeTransformationService)
		{
			_resolverFactory = resolverFactory;
			_treeTransformationService = treeTransformationService;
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
			_treeTransformationService.Value.Process((IContentNodeResponse)response);
		}
	}
}
