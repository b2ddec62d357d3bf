/*
 * Extension methods that give each app one shared task for an ExtendedCurrentSelection session
 * object. The task is created on first request and replaced once it has faulted, been canceled, or
 * its session has been disposed. The async method first purges a dead cached task under the lock,
 * then does a double-checked lookup and creation. The sync method hands that same task to
 * GarvovexConnection.AwaitResponse. SessionIsDisposed judges staleness by probing the cached
 * result's session for ObjectDisposedException. The ConditionalWeakTable holds its app keys
 * weakly, so a cache entry does not keep an app alive.
 */
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Garvovex.Engine;
using Garvovex.Engine.Communication;

namespace SelneTro.Client
{
    /// <summary>
    /// Caches one ExtendedCurrentSelection session-object task per app, shared by every call to
    /// these extensions for that app.
    /// </summary>
    public static class SelectionExtensions
    {
        /// <summary>
        /// Guards both the stale-entry purge and the create-and-add step. ConditionalWeakTable.Add
        /// throws on a duplicate key, so creation has to stay inside this lock.
        /// </summary>
        private static readonly object ExtendedCurrentSelectionsLock = new object();
        private static readonly ConditionalWeakTable<IApp, Task<IExtendedCurrentSelection>> ExtendedCurrentSelectionTasks = new ConditionalWeakTable<IApp, Task<IExtendedCurrentSelection>>();

        public static IExtendedCurrentSelection GetExtendedCurrentSelection(this IApp source)
        {
            // Passes the shared cached task, an operation name and the app session's cancellation
            // token to GarvovexConnection.AwaitResponse. Because of this, sync and async callers
            // resolve to the same session object.
            return GarvovexConnection.AwaitResponse(source.GetExtendedCurrentSelectionAsync(), "GetExtendedCurrentSelection", source.Session.CancellationToken);
        }

        public static Task<IExtendedCurrentSelection> GetExtendedCurrentSelectionAsync(this IApp source)
        {
            lock (ExtendedCurrentSelectionsLock)
            {
                // Drops a completed task that faulted, was canceled or whose session is gone, so
                // the lookup below misses and a new session object is created. Tasks still running
                // are kept.
                if (ExtendedCurrentSelectionTasks.TryGetValue(source, out var cachedTask) && SessionIsDisposed(cachedTask))
                {
                    ExtendedCurrentSelectionTasks.Remove(source);
                }
            }

            // Double-checked creation. The table read skips the lock on the common path. The
            // re-read inside the lock ensures that racing callers create only one session object
            // per app and share its task.
            ExtendedCurrentSelectionTasks.TryGetValue(source, out Task<IExtendedCurrentSelection> extendedCurrentSelectionTask);
            if (extendedCurrentSelectionTask == null)
            {
                lock (ExtendedCurrentSelectionsLock)
                {
                    ExtendedCurrentSelectionTasks.TryGetValue(source, out extendedCurrentSelectionTask);
                    if (extendedCurrentSelectionTask == null)
                    {
                        var genericObjectProperties =
                            new ExtendedCurrentSelectionProperties { Info = new NxInfo { Type = "ExtendedCurrentSelection" } };
                        // If creation failed, task.Result rethrows inside the continuation, so the
                        // continuation faults too, and SessionIsDisposed evicts it on a later
                        // call.
                        extendedCurrentSelectionTask = source.CreateGenericSessionObjectAsync(genericObjectProperties)
                            .ContinueWith<IExtendedCurrentSelection>(
                                task =>
                                {
                                    ExtendedCurrentSelection currentSelections = (ExtendedCurrentSelection) task.Result;
                                    // Fills CurrentSelections from the app's GetCurrentSelection
                                    // before the task completes, so any awaiting caller sees it
                                    // populated.
                                    currentSelections.CurrentSelections = source.GetCurrentSelection();
                                    return currentSelections;
                                });
                        // The continuation task is cached rather than the raw creation task, so
                        // every caller waits for the populated object.
                        ExtendedCurrentSelectionTasks.Add(source, extendedCurrentSelectionTask);
                    }
                }
            }

            return extendedCurrentSelectionTask;
        }

        /// <summary>
        /// Returns true only for a completed task that faulted, was canceled, or whose result's
        /// session throws ObjectDisposedException when read. A null task or one still running
        /// counts as live.
        /// </summary>
        private static bool SessionIsDisposed(Task<IExtendedCurrentSelection> extendedCurrentSelectionTask)
        {
            if (extendedCurrentSelectionTask != null && extendedCurrentSelectionTask.IsCompleted)
            {
                if (extendedCurrentSelectionTask.IsFaulted || extendedCurrentSelectionTask.IsCanceled)
                {
                    return true;
                }

                try
                {
                    // Reading down the session chain is the probe itself: a disposed session
                    // throws ObjectDisposedException here, and the value read is not used.
                    ISession session = ((AbstractStructure)extendedCurrentSelectionTask.Result.Properties).Session.Session;
                }
                catch (System.ObjectDisposedException)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
