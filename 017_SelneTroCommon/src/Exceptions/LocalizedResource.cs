using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Reflection;
using System.Resources;

namespace SelneTro.Common.Exceptions
{
    /// <summary>
    /// A message given as an expression: a static property of a resource class is looked up per
    /// culture, any other expression is read once as plain text. Arguments fill its placeholders.
    /// </summary>
    [Serializable]
    public class LocalizedResource
    {
        private readonly Type _resourceType;
        private readonly string _resourceName;
        private readonly string _text;
        private readonly object[] _args;

        public LocalizedResource(Expression<Func<string>> message, params object[] args)
        {
            _args = args;
            var property = (message.Body as MemberExpression)?.Member as PropertyInfo;
            if (property != null && GetResourceManager(property.DeclaringType) != null)
            {
                _resourceType = property.DeclaringType;
                _resourceName = property.Name;
            }
            else
            {
                _text = message.Compile()();
            }
        }

        public bool IsLocalizable => _resourceType != null;

        public string GetText(CultureInfo cultureInfo)
        {
            var text = IsLocalizable ? GetResourceManager(_resourceType).GetString(_resourceName, cultureInfo) : _text;
            return _args == null || _args.Length == 0 ? text : string.Format(cultureInfo, text, _args);
        }

        private static ResourceManager GetResourceManager(Type resourceType)
        {
            return resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(null) as ResourceManager;
        }
    }
}
