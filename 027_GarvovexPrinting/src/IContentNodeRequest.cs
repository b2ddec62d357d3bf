/*
 * Adds an empty-content strategy and a settable transformation id to a content request.
 */
using System;

namespace Garvovex.Printing
{
	public interface IContentNodeRequest : IContentRequest
	{
		ContentNodeEmptyStrategy EmptyStrategy { get; }
		Guid TransformationId { get; set; }
	}
}
