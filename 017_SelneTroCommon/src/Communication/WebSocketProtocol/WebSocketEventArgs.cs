using System;

namespace SelneTro.Common.Communication.WebSocketProtocol
{
    /// <summary>
    /// Arguments for the websocket received data callback.
    /// </summary>
    public class WebSocketEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the frame associated with this event.
        /// </summary>
        public Frame Frame { get; set; }
    }
}
