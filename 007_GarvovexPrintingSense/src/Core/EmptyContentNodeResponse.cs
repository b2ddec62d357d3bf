/*
 * Response with no payload beyond the id of the request it answers.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public class EmptyContentNodeResponse : BaseContentNodeResponse
    {
        public EmptyContentNodeResponse(Guid requestId) : base(requestId)
        {
        }
    }
}
