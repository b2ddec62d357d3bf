/*
 * Processes content node requests, either one at a time or as a batch.
 */
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core
{
    public interface IContentNodeResolver
    {
        void Process(IContentNodeRequest request);
        void Process(IEnumerable<IContentNodeRequest> requests);
    }
}
