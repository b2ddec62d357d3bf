/*
 * Forwards indexer reads and writes, Clear and Remove to log4net's ThreadContext.Properties, which
 * hold values for the current thread only.
 */
using log4net;

namespace SelneTro.Logging.Wrappers
{
    public class ThreadContextPropertiesWrapper : IThreadContextProperties
    {
        public object this[string key]
        {
            get { return ThreadContext.Properties[key]; }
            set { ThreadContext.Properties[key] = value; }
        }

        public void Clear()
        {
            ThreadContext.Properties.Clear();
        }

        public void Remove(string key)
        {
            ThreadContext.Properties.Remove(key);
        }
    }
}
