/*
 * Common shape of every content response: the originating request id, the engine, connection and
 * execution ids, priority, performance data and metadata.
 */
using System;

namespace Garvovex.Printing
{
	public interface IContentResponse
	{
		Guid RequestId { get; }
		Guid EngineId { get; set; }
		Guid ConnectionId { get; set; }
		Guid ExecutionId { get; set; }
		string ConnectionString { get; set; }
		int Priority { get; set; }
		RequestPerformance Performance { get; set; }
		ContentReqestMetadata ResponseMetadata { get; set; }
	}
}
