using SelneTro.ExtendedFramework.Extensions;
using System;
using System.Threading;

namespace SelneTro.ExtendedFramework
{
    /// <summary>
    /// A thread safe contained that allows arbitrary actions to be performed on it using
    /// custom locks. The class acts as finally block and if executed wrapped within using statement
    /// it makes sure the locks are always released.
    /// </summary>
    /// <remarks>
    /// 1. Trying to track the locks on the contained type, or trying to use ref/out keywords for the contained type 
    /// are not type safe operations and are discouraged.
    /// 
    /// 2. The object might appear to behave in deterministic way if executing subsequent lock operations
    /// if the same thread is doing the operations. In reality the outermost lock is released first thus
    /// for example interleaved Read and Write operations will cause the container to behave like one big
    /// write lock.
    /// </remarks>
    public sealed class SafeContainer<TC> : IDisposable
    {
        /// <summary>
        /// Every operation goes through this one lock; reads may overlap each other, writes are
        /// exclusive.
        /// </summary>
        private readonly ReaderWriterLockSlim _lock;
        private readonly TC _protectedContent;

        /// <summary>
        /// Constructor for the container.
        /// </summary>
        /// <param name="protectedContent">The contained</param>
        /// <param name="recursionPolicy">The recursion policy for the contained lock</param>
        public SafeContainer(TC protectedContent, LockRecursionPolicy recursionPolicy = LockRecursionPolicy.NoRecursion)
        {
            this._protectedContent = protectedContent;
            // With the default NoRecursion policy, nesting ReadOp or WriteOp on the same thread
            // throws LockRecursionException.
            this._lock = new ReaderWriterLockSlim(recursionPolicy);
        }

        /// <summary>
        /// A generic method that executes func in read lock and returns value. 
        /// If func throws an exception the read lock is still released and the exception is propagated
        /// </summary>
        /// <typeparam name="TR">Return type of the action and the function return type</typeparam>
        /// <param name="func">The function to execute within the Read lock.</param>
        /// <returns>Returns the object returned from the passed action</returns>
        public TR ReadOp<TR>(Func<TC, TR> func)
        {
            // The returned value escapes the lock; if it is a reference into the content, touching
            // it later is not protected.
            return _lock.Read(() => func(this._protectedContent));
        }

        /// <summary>
        /// A generic method that executes a action within the write lock. The actions look and acts as void method.
        /// If the action throws an exception the lock will still be released and the
        /// exception will be propagated.
        /// </summary>
        /// <param name="action">The action to execute within the Write lock.</param>
        public void WriteOp(Action<TC> action)
        {
            _lock.Write(() => action(this._protectedContent));
        }

        /// <summary>
        /// A generic method that executes func in write lock and returns value. 
        /// If func throws an exception the write lock is still released and the exception is propagated
        /// </summary>
        /// <typeparam name="TR">Return type of the action and the function return type</typeparam>
        /// <param name="func">The function to execute within the Write lock.</param>
        /// <returns>Returns the object returned from the passed action</returns>
        public TR ReadWriteOp<TR>(Func<TC, TR> func)
        {
            // Uses the write lock even though it returns a value, so a func that both reads and
            // changes the content runs exclusively.
            return _lock.Write(() => func(this._protectedContent));
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            // Disposing while another thread holds or waits on the lock makes ReaderWriterLockSlim
            // throw; calls after Dispose throw ObjectDisposedException.
            this._lock.Dispose();
        }
    }
}
