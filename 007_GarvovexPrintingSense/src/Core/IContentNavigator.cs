/*
 * Applies filters, processes batches of content requests, and closes the navigator.
 */
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core
{
    public interface IContentNavigator
    {
        IFilterResponse Filter(IFilterRequest request);
        IEnumerable<IContentResponse> Process(IEnumerable<IContentRequest> requests);
        void Close();
    }
}
