/*
 * Response recording the exception that made a content node request fail, keyed by that request's
 * id.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public class FailureContentNodeResponse : BaseContentNodeResponse
    {
        /// <summary>
        /// Without a given cause it stores a generic exception with the message unknown, so
        /// Exception is set on this path.
        /// </summary>
        public FailureContentNodeResponse(Guid requestId) : this( requestId, new Exception("unknown") )
        {
        }

        public FailureContentNodeResponse(Guid requestId, Exception exception) : base(requestId)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

}
