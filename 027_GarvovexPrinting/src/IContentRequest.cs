/*
 * Common shape of every content request: identity, connection, filter, priority, time limits,
 * reload timestamps and execution id.
 */
using System;
using Garvovex.Printing.Filters;
using Garvovex.Printing.Util;

namespace Garvovex.Printing
{
	public interface IContentRequest
	{
		Guid RequestId { get; }
		ContentReqestMetadata ResponseMetadata { get; set; }
		Guid ConnectionId { get; }
		string ConnectionString { get; }
		string StatsCorrelationId { get; }
		FilterSequence Filter { get; set; }
		int Priority { get; set; }
		TimeSpan MaxRequestDuration { get; set; }
		/// <summary>
		/// If this is left null, TreeTransformationService fills it with the current UTC time plus
		/// MaxRequestDuration.
		/// </summary>
		DateTime? AbsoluteTimeout { get; set; }
		bool CanTriggerMoreRequests { get; set; }
		DateTime? LastDocumentReloadTimestamp { get; set; }
		DateTime? LastMetadataReloadTimestamp { get; set; }
		Guid ExecutionId { get; set; }
	}
}
