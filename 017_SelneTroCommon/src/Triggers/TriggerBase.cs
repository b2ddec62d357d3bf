/*
 * Keeps a multicast delegate of registered actions and invokes it when a subclass triggers, unless
 * Enabled is false.
 */
using System;
using System.Linq;

namespace SelneTro.Common.Triggers
{
    public abstract class TriggerBase : ITrigger
    {
        /// <summary>
        /// Starts as a no-op so the delegate is not null when no action is registered; ToString
        /// lists that no-op too.
        /// </summary>
        private Action _action = () => { };

        protected TriggerBase()
        {
            Enabled = true;
        }

        public void RegisterAction(Action action)
        {
            // Registering the same action twice makes it run twice per trigger, and unregistering
            // removes one occurrence.
            _action += action;
        }

        public void UnregisterAction(Action action)
        {
            _action -= action;
        }

        public bool Enabled { get; set; }

        protected void TriggerInternal()
        {
            if (Enabled)
            {
                // Actions run in registration order on the caller's thread. An exception from one
                // skips the rest and propagates to the caller.
                _action();
            }
        }

        public override string ToString()
        {
            var invocationList = _action.GetInvocationList();

            return string.Join(", ", invocationList.Select(x => $"{x.Method.DeclaringType?.FullName ?? "<null-type>"}.{x.Method.Name}"));
        }
    }
}
