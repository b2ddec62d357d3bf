/*
 * Deletes folder trees, either recursively in parallel or only when empty, and reports the outcome
 * through a summary entity and HasErrors.
 */
using System.IO;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDirectoryTreeDeleter
    {
        void ParallelDeleteFolderRecursively(DirectoryInfo directoryInfo);
        void DeleteFolderIfEmpty(DirectoryInfo directoryInfo, bool suppressErrorsToWarnings = false);
        DirectoryTreeDeletionSummaryEntity GetDirectoryTreeDeletionSummary();
        bool HasErrors();
    }
}
