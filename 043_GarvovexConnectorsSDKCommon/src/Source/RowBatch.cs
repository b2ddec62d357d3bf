using System.Collections.Generic;

namespace Garvovex.Connectors.SDK.Common.Source
{
    /// <summary>
    /// Several rows a reader adds as one element: a one-item row holding the batch. The server
    /// writes the batch's rows in order.
    /// </summary>
    public class RowBatch
    {
        public RowBatch(int capacity)
        {
            Rows = new List<object[]>(capacity);
        }

        public IList<object[]> Rows { get; private set; }
    }

    /// <summary>Limits of one read: RowLimit rows at most (-1 for all).</summary>
    public class GetDataOptions
    {
        public long RowLimit { get; set; } = -1;
    }
}
