/*
 * A response for one content node, carrying its request and transformation ids.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public interface IContentNodeResponse
    {
        Guid TransformationId { get; set; }
        Guid RequestId { get; }
    }
}
