using System;
using System.Collections.Concurrent;
using System.Linq;

namespace SelneTro.Common
{
    /// <summary>
    /// An interface or abstract type stands for the one concrete class of its assembly that
    /// implements it; any other type, or one with no single such class, stands for itself.
    /// </summary>
    public class TypeResolver : ITypeResolver
    {
        private readonly ConcurrentDictionary<Type, Type> _resolved = new ConcurrentDictionary<Type, Type>();

        public Type GetType(Type type)
        {
            return _resolved.GetOrAdd(type, requested =>
            {
                if (!requested.IsInterface && !requested.IsAbstract)
                {
                    return requested;
                }
                var implementations = requested.Assembly.GetTypes().Where(candidate => !candidate.IsAbstract && !candidate.IsInterface && requested.IsAssignableFrom(candidate)).Take(2).ToList();
                return implementations.Count == 1 ? implementations[0] : requested;
            });
        }
    }
}
