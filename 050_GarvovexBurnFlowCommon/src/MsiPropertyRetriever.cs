using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Garvovex.Burn.Common.Attributes;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Flow.Common
{
    /// <summary>
    /// Collects the properties of an MSI properties object that carry a BurnProperty attribute and
    /// are of type T, keyed by the installer property they set.
    /// </summary>
    public class MsiPropertyRetriever : IMsiPropertyRetriever
    {
        public Dictionary<string, T> GetPropertyDictionary<T>(object o)
        {
            return o.GetType().GetProperties()
                .Where(property => property.PropertyType == typeof(T))
                .Select(property => new { property, attribute = property.GetCustomAttribute<BurnPropertyAttribute>() })
                .Where(x => x.attribute != null)
                .ToDictionary(x => x.attribute.PropertyConstant, x => (T)x.property.GetValue(o));
        }
    }
}
