/*
 * Starts and stops a Windows Workflow Foundation activity, and resumes named bookmarks with a
 * message, reporting success as a bool.
 */
using System.Activities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IWorkflowManager
    {
        void StopWorkflow();
        bool StartWorkflow(Activity activity);
        bool RunBookmark(string bookmarkName, object message);
    }
}
