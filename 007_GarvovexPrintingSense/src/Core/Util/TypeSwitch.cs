/*
 * Sends an object to the action registered for its exact runtime type, falling back to a single
 * optional default. Cases and the default are registered fluently, and Switch is called after
 * them.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core.Util
{
    public class TypeSwitch
    {
        readonly Dictionary<Type, Action<object>> _matches = new Dictionary<Type, Action<object>>();
        private Action<object> _default;
        public TypeSwitch Case<T>(Action<T> action)
        {
            // Dictionary.Add throws if a second case is registered for the same type.
            _matches.Add(typeof (T), x => action((T) x));
            return this;
        }

        public TypeSwitch Default(Action<object> action)
        {
            if (_default != null)
            {
                throw new Exception("Only a default block is allowed in a type switch");
            }
            _default = action;
            return this;
        }

        public void Switch(object x)
        {
            var type = x.GetType();
            // Matching is on the exact type, so an object of a derived type does not hit a
            // base-type case; with no match and no default, nothing runs.
            if (_matches.ContainsKey(type))
            {
                _matches[x.GetType()].Invoke(x);
            }

            // The default runs only when nothing matched.
            else if (_default != null)
            {
                _default.Invoke(x);
            }
        }
    }
}
