/*
 * Forwards indexer reads and writes, Clear and Remove to log4net's
 * LogicalThreadContext.Properties, so values follow the logical call context rather than a single
 * thread.
 */
using log4net;

namespace SelneTro.Logging.Wrappers
{
    public class LogicalThreadContextPropertiesWrapper : ILogicalThreadContextProperties
    {
        public object this[string key]
        {
            get { return LogicalThreadContext.Properties[key]; }
            set { LogicalThreadContext.Properties[key] = value; }
        }

        public void Clear()
        {
            LogicalThreadContext.Properties.Clear();
        }

        public void Remove(string key)
        {
            LogicalThreadContext.Properties.Remove(key);
        }
    }
}
