/*
 * Exposes logical-thread properties and context stacks through ILogicalThreadContext. Both
 * wrappers are static and shared by all instances. Stacks wraps log4net's ThreadContext.Stacks,
 * the same object that ThreadContextWrapper uses.
 */
using log4net;

namespace SelneTro.Logging.Wrappers
{
    public class LogicalThreadContextWrapper : ILogicalThreadContext
    {
        #region Fields

        private static readonly LogicalThreadContextPropertiesWrapper _logicalThreadContextPropertiesWrapper = new LogicalThreadContextPropertiesWrapper();
        private static readonly ThreadContextStacksWrapper _threadContextStacksWrapper = new ThreadContextStacksWrapper(ThreadContext.Stacks);

        #endregion

        #region Properties

        public ILogicalThreadContextProperties Properties
        {
            get { return _logicalThreadContextPropertiesWrapper; }
        }

        public IThreadContextStacks Stacks
        {
            get { return _threadContextStacksWrapper; }
        }

        #endregion
    }
}
