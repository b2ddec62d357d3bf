using System;
using System.Collections.Generic;

namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>
    /// Passes each request to its listeners in turn before the default handler. A listener that
    /// replied ends the round with its reply; when none replied (served or not), the default
    /// handler answers.
    /// </summary>
    public class QvxCommandProxy
    {
        public delegate QvxCommandProxyFeedback Listener(QvxRequest request, out QvxReply reply);

        private readonly Func<QvxRequest, QvxReply> defaultHandler;
        private readonly List<Listener> listeners = new List<Listener>();

        public QvxCommandProxy(Func<QvxRequest, QvxReply> defaultHandler)
        {
            this.defaultHandler = defaultHandler;
        }

        public void AddListener(Listener listener)
        {
            lock (listeners) listeners.Add(listener);
        }

        public QvxReply HandleRequest(QvxRequest request)
        {
            Listener[] current;
            lock (listeners) current = listeners.ToArray();
            foreach (var listener in current)
            {
                if (listener(request, out var reply) == QvxCommandProxyFeedback.Replied) return reply ?? new QvxReply();
            }
            return defaultHandler(request);
        }
    }
}
