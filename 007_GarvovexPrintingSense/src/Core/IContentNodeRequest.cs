/*
 * A request for one content node, carrying its ids, connection string, empty strategy and
 * priority.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public interface IContentNodeRequest
    {
        Guid RequestId { get; }
        Guid TransformationId { get; set; }
        string ConnectionString { get; }
        ContentNodeEmptyStrategy EmptyStrategy { get; }
        int Priority { get; }
    }
}
