/*
 * Wraps log4net's ThreadContextStacks collection so that a named stack can be fetched as an
 * IThreadContextStack.
 */
using System;
using log4net.Util;

namespace SelneTro.Logging.Wrappers
{
    public class ThreadContextStacksWrapper : IThreadContextStacks
    {
        #region Fields

        private readonly ThreadContextStacks _threadContextStacks;

        #endregion

        #region Constructor

        public ThreadContextStacksWrapper(ThreadContextStacks threadContextStacks)
        {
            if (threadContextStacks == null)
            {
                throw new ArgumentNullException("threadContextStacks");
            }

            _threadContextStacks = threadContextStacks;
        }

        #endregion

        #region Properties

        public IThreadContextStack this[string key]
        {
            get
            {
                // Each access builds a new ThreadContextStackWrapper around the stack log4net
                // returns for the key. A null from log4net is passed back as null instead of being
                // wrapped, because the wrapper's constructor would throw on it.
                var threadContextStack = _threadContextStacks[key];
                return threadContextStack == null
                    ? null
                    : new ThreadContextStackWrapper(threadContextStack);
            }
        }

        #endregion
    }
}
