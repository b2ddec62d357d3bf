using System;

namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// Runs actions under a lock bound to an object reference; see ReferenceLock.
    /// </summary>
    public interface IReferenceLock<T>
    {
        void Lock(T identifier, Action action, bool clearObjectFromLockCache);
    }
}
