using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// Granular implementation of locking, works by associating any object reference with lock object.
    /// </summary>
    /// <typeparam name="T"> Type of the object on which the lock operates on.</typeparam>
    public class ReferenceLock<T>:IReferenceLock<T>
    {
        private readonly ConcurrentDictionary<T, object> _locks = new ConcurrentDictionary<T, object>();

        /// <summary>
        /// Guarantees the execution of the given action will have been done by only one thread.
        /// If the target identifier is being referred to for the first time, it will be added to the list.
        /// If you are removing the reference lock, be aware that other operations might be still in progress.
        /// </summary>
        /// <param name="identifier">The object to lock on. This object and the given action will be locked from
        /// interference of other threads. This parameter is also used to 'bind' shared lock</param>
        /// <param name="action">The action to execute with the concurrecy guarantees</param>
        /// <param name="clearObjectFromLockCache">If true, the object will be removed from cache after the
        /// execution finishes. </param>
        public void Lock(T identifier, Action action, bool clearObjectFromLockCache)
        {
            // Loop until it it is it possible to lock the action. It will ensure that the lock schema still
            // remains valid even if the lock gets disposed by other thread. 
            while (!TryExecuteWithinLock(identifier, action, clearObjectFromLockCache))
            {
                // .. Busy loop
            }
        }

        /// <summary>
        /// Tries to execute action within the lock, making sure the lock for the given
        /// object still exists.
        /// The lock will be ignored and the action won't be executed if the lock object
        /// reference in lock object is different than the one retrieved from the cache.
        /// </summary>
        /// <param name="identifier">The object to lock on. This object and the given action will be locked from
        /// interference of other threads.</param>
        /// <param name="action">The action to execute with the concurrecy guarantees</param>
        /// <param name="removeLock">If true, the object will be removed from cache after the
        /// the execution is done. </param>
        private bool TryExecuteWithinLock(T identifier, Action action, bool removeLock)
        {
            // Try to obtain the existing lock
            object lockObj = _locks.GetOrAdd(identifier, s => new object());
            // Locks the object fetched from the dictionary, so callers with equal identifiers
            // share one monitor as long as the entry is not replaced.
            lock (lockObj)
            {
                try
                {
                    // Make sure the lock still exists and that it is the one that was obtained
                    // from the cache. This makes sure that the reference lock was not disposed 
                    // by user in between the GetOrAdd method and the lock. It is user responsibility
                    // to call dispose method in such cases.
                    if (!_locks.TryGetValue(identifier, out var cachedLockObj))
                    {
                        // The entry was removed between GetOrAdd and acquiring the monitor;
                        // returning false makes Lock retry with a fresh lock object instead of
                        // running unprotected.
                        return false;
                    }

                    // A different object means another thread removed and re-added the entry, so
                    // threads may now be holding separate monitors for the same key; the caller
                    // retries on the current one.
                    if (cachedLockObj != lockObj)
                    {
                        return false;
                    }

                    // Run the given action
                    action.Invoke();
                    // True only when the action ran; Lock keeps looping until this happens.
                    return true;
                }
                finally
                {
                    // Remove lock from cache if requested - Always executed.
                    if (removeLock)
                    {
                        // Runs on every exit path, including the failed checks and an exception
                        // from the action. Only the entry mapped to this object is removed; waiters
                        // on it then create a new one and retry.
                        ((ICollection<KeyValuePair<T, object>>)_locks).Remove(new KeyValuePair<T, object>(identifier, lockObj));
                    }
                }
            }
        }
    }
}
