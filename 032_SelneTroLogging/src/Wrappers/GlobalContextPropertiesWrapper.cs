/*
 * Forwards indexer reads and writes, Clear and Remove to log4net's GlobalContext.Properties, the
 * property set shared by all threads.
 */
using log4net;

namespace SelneTro.Logging.Wrappers
{
    public class GlobalContextPropertiesWrapper : IGlobalContextProperties
    {
        public object this[string key]
        {
            get { return GlobalContext.Properties[key]; }
            set { GlobalContext.Properties[key] = value; }
        }

        public void Clear()
        {
            GlobalContext.Properties.Clear();
        }

        public void Remove(string key)
        {
            GlobalContext.Properties.Remove(key);
        }
    }


}
