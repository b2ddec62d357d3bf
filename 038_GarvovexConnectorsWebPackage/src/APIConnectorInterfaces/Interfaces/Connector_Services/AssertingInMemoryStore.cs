/*
 * Keeps one value per string key, building it with the given factory on its first request and
 * returning the stored value, cast to T, afterwards; one lock serialises every lookup and build.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    

    public class AssertingInMemoryStore: IInMemoryStore
    {
        readonly IDictionary _dic = new Dictionary<string, object>();

        private readonly object _lock = new object();

        public T Get<T>(string key, Func<T> buildDefaultValue)
        {
            lock (_lock)
            {
                if (!_dic.Contains(key))
                {
                    _dic[key] = buildDefaultValue();
                }
                return (T)_dic[key];
            }
        }

        /// <summary>
        /// Keys by the full type name, so every call with the same T shares one entry.
        /// </summary>
        public T Get<T>(Func<T> buildDefaultValue)
        {
            return Get(typeof(T).FullName, buildDefaultValue);
        }
    }
}
