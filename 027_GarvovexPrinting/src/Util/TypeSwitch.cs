using System;
using System.Collections.Generic;

namespace Garvovex.Printing.Util
{
    /// <summary>
    /// Maps exact runtime types to actions; subclasses do not match a base-type case.
    /// </summary>
    public class TypeSwitch
    {
        private readonly Dictionary<Type, Action<object>> _matches = new Dictionary<Type, Action<object>>();
        /// <summary>
        /// Adding the same type twice throws from Dictionary.Add.
        /// </summary>
        public TypeSwitch Case<T>(Action<T> action) { _matches.Add(typeof(T), x => action((T)x)); return this; }

        private Action<object> _default;
        public TypeSwitch Default(Action<object> action) { _default = action; return this; }

        /// <summary>
        /// A null argument throws on GetType; the default action runs only when no case matched.
        /// </summary>
        public void Switch(object x)
        {
            var type = x.GetType();

            if (_matches.ContainsKey(type))
                _matches[x.GetType()].Invoke(x);
            else if (_default != null)
                _default.Invoke(x);
        }
    }
}
