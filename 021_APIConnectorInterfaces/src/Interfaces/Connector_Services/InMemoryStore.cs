/*
 * Returns one shared object per key, building it with the supplied factory on first request. The
 * factory runs inside the lock, so a key's value is stored once and then returned to every later
 * caller. The typed overload uses the type's full name as its key.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    /// <summary>
    /// Simple thread-safe in-process key/value store.
    /// </summary>
    public class InMemoryStore : IInMemoryStore
    {
        private readonly IDictionary _dic = new Dictionary<string, object>();
        private readonly object _lock = new object();

        public T Get<T>(string key, Func<T> buildDefaultValue)
        {
            lock (_lock)
            {
                if (!_dic.Contains(key))
                {
                    var value = buildDefaultValue();
                    _dic[key] = value;
                }

                return (T)_dic[key];
            }
        }

        public T Get<T>(Func<T> buildDefaultValue)
        {
            return Get(typeof(T).FullName, buildDefaultValue);
        }
    }
}
