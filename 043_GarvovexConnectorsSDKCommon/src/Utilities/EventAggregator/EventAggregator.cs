using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Connectors.SDK.Common.Utilities.EventAggregator
{
    /// <summary>Receives the events of type T that are published.</summary>
    public interface ISubscriber<in T>
    {
        void Handler(T message);
    }

    public interface IEventAggregator
    {
        /// <summary>The subscriber gets every event of each ISubscriber&lt;T&gt; it implements.</summary>
        void Subscribe(object subscriber);
        void Unsubscribe(object subscriber);
        void Publish<T>(T message);
    }

    /// <summary>
    /// Delivers each published event to the subscribers of its type, in the order they subscribed,
    /// on the publishing thread. A subscriber stays until it unsubscribes.
    /// </summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly List<object> subscribers = new List<object>();

        public void Subscribe(object subscriber)
        {
            lock (subscribers)
            {
                if (!subscribers.Any(s => ReferenceEquals(s, subscriber))) subscribers.Add(subscriber);
            }
        }

        public void Unsubscribe(object subscriber)
        {
            lock (subscribers) subscribers.RemoveAll(s => ReferenceEquals(s, subscriber));
        }

        public void Publish<T>(T message)
        {
            List<ISubscriber<T>> targets;
            lock (subscribers)
            {
                targets = subscribers.OfType<ISubscriber<T>>().ToList();
            }
            foreach (var target in targets) target.Handler(message);
        }
    }
}
