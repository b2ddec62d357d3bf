/*
 * Adds the transformation id that routes a content response back to its report.
 */
using System;

namespace Garvovex.Printing
{
	public interface IContentNodeResponse : IContentResponse
	{
		Guid TransformationId { get; set; }
	}
}
