/*
 * Exposes per-thread properties and context stacks through IThreadContext. Both wrappers are
 * static, so all instances share them; the stacks wrapper is built over ThreadContext.Stacks once,
 * when the class is first used.
 */
using log4net;

namespace SelneTro.Logging.Wrappers
{
    public class ThreadContextWrapper : IThreadContext
    {
        #region Fields

        private static readonly ThreadContextPropertiesWrapper _threadContextPropertiesWrapper = new ThreadContextPropertiesWrapper();
        private static readonly ThreadContextStacksWrapper _threadContextStacksWrapper = new ThreadContextStacksWrapper(ThreadContext.Stacks);

        #endregion

        #region Properties

        public IThreadContextProperties Properties
        {
            get { return _threadContextPropertiesWrapper; }
        }

        public IThreadContextStacks Stacks
        {
            get { return _threadContextStacksWrapper; }
        }

        #endregion
    }
}
