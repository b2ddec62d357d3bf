using System.Collections.Generic;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// Counts and results of deleting the data folders on uninstall with cleanup.
    /// </summary>
    public class DirectoryTreeDeletionSummaryEntity
    {
        public DirectoryTreeDeletionSummaryEntity()
        {
            Results = new List<IResult>();
        }

        public int FileDeletionSuccessCount { get; set; }
        public int FileDeletionErrorCount { get; set; }
        public int DirectoryDeletionErrorCount { get; set; }
        public List<IResult> Results { get; set; }
    }
}
