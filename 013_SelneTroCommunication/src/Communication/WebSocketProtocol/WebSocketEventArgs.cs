/*
 * Carries the frame that a WebSocket send or read event concerns.
 */
using System;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public class WebSocketEventArgs : EventArgs
    {
        public Frame Frame { get; set; }
    }
}
