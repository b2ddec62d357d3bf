/*
 * Wraps one log4net ThreadContextStack behind IThreadContextStack and passes Count, Clear, Pop and
 * Push straight through; the constructor rejects a null stack.
 */
using System;
using log4net.Util;

namespace SelneTro.Logging.Wrappers
{
    public class ThreadContextStackWrapper : IThreadContextStack
    {
        #region Fields

        private readonly ThreadContextStack _threadContextStack;

        #endregion

        #region Constructor

        public ThreadContextStackWrapper(ThreadContextStack threadContextStack)
        {
            if (threadContextStack == null)
            {
                throw new ArgumentNullException("threadContextStack");
            }

            _threadContextStack = threadContextStack;
        }

        #endregion

        #region Properties

        public int Count
        {
            get { return _threadContextStack.Count; }
        }

        #endregion

        #region Public methods

        public void Clear()
        {
            _threadContextStack.Clear();
        }

        public string Pop()
        {
            return _threadContextStack.Pop();
        }

        /// <summary>
        /// The returned IDisposable comes from log4net, and disposing it pops the message pushed
        /// here, so a using block can bracket a scope.
        /// </summary>
        public IDisposable Push(string message)
        {
            return _threadContextStack.Push(message);
        }

        #endregion
    }
}
