using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SDK.Common.Utilities.EventAggregator.Events
{
    /// <summary>
    /// A request from the engine, published to the subscribers before the server serves it. A
    /// subscriber that answers sets Reply and the feedback Replied.
    /// </summary>
    public class RequestReceivedEventProxy
    {
        public RequestReceivedEventProxy(QvxRequest request)
        {
            Request = request;
            Feedback = QvxCommandProxyFeedback.NotServed;
        }

        public QvxRequest Request { get; private set; }
        public QvxReply Reply { get; set; }
        public QvxCommandProxyFeedback Feedback { get; private set; }

        /// <summary>Replied is kept once set, so a later subscriber cannot hide an answer.</summary>
        public void SetFeedback(QvxCommandProxyFeedback feedback)
        {
            if (Feedback != QvxCommandProxyFeedback.Replied) Feedback = feedback;
        }
    }
}
