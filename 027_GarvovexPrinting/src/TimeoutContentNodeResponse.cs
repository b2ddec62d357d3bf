/*
 * Failure response for a request that timed out, with a fixed message and a flag marking it as
 * retryable.
 */
using System;

namespace Garvovex.Printing
{
    internal class TimeoutContentNodeResponse : FailureContentNodeResponse
    {
        public TimeoutContentNodeResponse(IContentNodeRequest request) : base(request, new Exception($"Request reached its timeout"))
        {
            ShouldRetry = true;
        }
    }
}
