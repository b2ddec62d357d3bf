/*
 * Runs a WebSocket connection over an IAsyncStream after the handshake, in either the client or
 * the server role. Send masks client frames and records whether a close went out. Read pulls one
 * frame through ReadFrame, HandleFrameHeader, ReadMaskingKeyAndCloseCode and ReadPayload, each
 * step continuing inside the previous read's callback, and it answers pings and close frames
 * itself. The CloseSent and CloseReceived flags are shared by both paths and decide when the
 * underlying stream is closed. The handshake methods delegate to the IWebSocketHandshake chosen in
 * the constructor.
 */
using System;
using SelneTro.ExtendedFramework;
using SelneTro.Communication.Communication.Header;
using SelneTro.Communication.Log;
using SelneTro.ExtendedFramework.Extensions;
using System.Reflection;
using System.Net;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public class WebSocket : IWebSocket, IDisposable
    {
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        private readonly ICommLog _auditLog;
        /// <summary>
        /// Guards the check-and-set of CloseSent so two concurrent close sends cannot both go out.
        /// </summary>
        private readonly object _closeSentLock;
        private readonly DisposeLock _disposeLock;
        private readonly IAsyncStream _stream;
        protected readonly IWebSocketHandshake _webSocketHandshake;
        public event EventHandler AboutToSendFrame;

        public event EventHandler FrameSent;

        public event EventHandler FrameRead;

        public WebSocket(WebSocketConfiguration wsConfiguration, ICommLogManager commLogManager, Func<ParseHeaderConfig, IWebSocketHandshake> newHandshake)
        {
            if (wsConfiguration == null)
            {
                throw new ArgumentNullException("wsConfiguration");
            }

            if (commLogManager == null)
            {
                throw new ArgumentNullException("commLogManager");
            }

            if (newHandshake == null)
            {
                throw new ArgumentNullException("newHandshake");
            }

            this._stream = wsConfiguration.AsyncStream;

            this.IsClient = wsConfiguration.IsClient;

            // A server accepts only requests carrying Sec-WebSocket-Version; without it
            // construction fails with a 400-status exception before the locks and logger are
            // created.
            if (this.IsClient || wsConfiguration.RequestHeaders.ContainsKey("Sec-WebSocket-Version"))
            {
                this._webSocketHandshake = newHandshake(wsConfiguration.ParseConfig);
            }
            else
            {
                throw new GeneralCommunicationException(CommunicationErrorType.WebSocketBadProtocolVersion, 400);
            }

            this._closeSentLock = new object();
            this._disposeLock = new DisposeLock();
            this._auditLog = commLogManager.GetLogger(CommLogFacility.Audit, WebSocket._declaringType);
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns early once the DisposeLock reports disposal. If either side already started the
        /// close exchange, the stream is force-closed at once. Otherwise a GoingAway close frame is
        /// sent first and the stream is force-closed after it, whether that send succeeds or fails.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (this._disposeLock.Disposed)
            {
                return;
            }

            if (disposing)
            {
                if (this.CloseSent || this.CloseReceived)
                {
                    this.CloseUnderlyingStream(forceClose: true);
                }
                else
                {
                    this.SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.GoingAway, this.IsClient), forceClose: true, delegate { });
                }
            }
        }

        public bool IsClient { get; private set; }

        public bool IsServer
        {
            get
            {
                return !this.IsClient;
            }
        }

        /// <summary>
        /// Proxy subclasses override this to skip client masking, server unmasking and automatic
        /// pong replies.
        /// </summary>
        public virtual bool IsProxy { get { return false; } }

        public bool CloseSent { get; private set; }

        public bool CloseReceived { get; private set; }

        public EndPoint LocalEndPoint
        {
            get { return this._stream.LocalEndPoint; }
        }

        public EndPoint RemoteEndPoint
        {
            get { return this._stream.RemoteEndPoint; }
        }

        public void Send(Frame frame, Action onComplete, Action<Exception> onError)
        {
            // Quick rejection once a close has gone out; for data frames this is the only close
            // check.
            if (this.CloseSent)
            {
                onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketSendOnClosed));
                return;
            }

            var sendOnClosed = false;
            // For close frames the flag is read and set under the lock, so of two racing close
            // sends the first proceeds and the second reports WebSocketSendOnClosed.
            if (frame.IsCloseFrame)
            {
                lock (this._closeSentLock)
                {
                    sendOnClosed = this.CloseSent; // false if close wasn't sent before.
                    this.CloseSent = true;
                }
            }

            if (sendOnClosed)
            {
                onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketSendOnClosed));
                return;
            }

            // Clients mask outgoing frames as the protocol requires; proxies forward frames
            // unchanged.
            if (this.IsClient && !this.IsProxy)
            {
                Frame.MaskPayload(frame);
            }

            // Subscribers see the frame after masking, so on a client they see masked payload
            // bytes.
            this.AboutToSendFrame.SafeInvoke(this, new WebSocketEventArgs { Frame = frame });

            // Flush runs after FrameSent; when this frame is our close reply to a close already
            // received, the exchange is complete and the stream is closed without forcing.
            this._stream.Write(frame.FrameBytes, 0, (int)frame.TotalLength, () =>
            {
                this.FrameSent.SafeInvoke(this, new WebSocketEventArgs { Frame = frame });
                this._stream.Flush();

                if (frame.IsCloseFrame && this.CloseReceived)
                {
                    this.CloseUnderlyingStream(forceClose: false);
                }

                onComplete();
            },
                (exception) =>
                {
                    if (this._auditLog.IsDebugEnabled)
                    {
                        this._auditLog.Debug(string.Format("Failed to send web socket frame {0} <-> {1} ; {2}",
                            this._stream.LocalEndPoint,
                            this._stream.RemoteEndPoint, frame.TraceString(omitPayload: false, maskPayload: this.IsClient && !this.IsProxy)), exception);
                    }

                    // Any write failure force-closes the stream before the caller's onError runs,
                    // so a failed connection is not written to again.
                    this.CloseUnderlyingStream(forceClose: true);
                    onError(exception);
                });
        }

        public void Read(Action<Frame> onComplete, Action<Exception> onError)
        {
            // Once a close frame has been read, further reads are refused.
            if (this.CloseReceived)
            {
                onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketReadOnClosed));
                return;
            }

            this.ReadFrame(delegate (Frame frame)
            {
                // FrameRead fires for every frame read, including pings that are answered here and
                // never returned to the caller.
                this.FrameRead.SafeInvoke(this, new WebSocketEventArgs { Frame = frame });

                switch (frame.Opcode)
                {
                    case WebSocketOpcode.Close:
                        // A received close is answered with NormalClosure unless a close was
                        // already sent; the stream is then closed, and the caller gets the peer's
                        // close frame.
                        this.CloseReceived = true;
                        this.SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.NormalClosure, this.IsClient), forceClose: false, onComplete: () => onComplete(frame));
                        return;
                    case WebSocketOpcode.Ping:
                        // Pings get a pong with the same payload, then the next frame is read, so
                        // the caller never sees pings; proxies pass pings through instead.
                        if(!this.IsProxy)
                            this.Send(new Frame(WebSocketOpcode.Pong, this.IsClient, frame.Payload), () => this.Read(onComplete, onError), onError);
                        else
                            onComplete(frame);
                        return;
                    default:
                        // Servers apply MaskPayload to client payloads before returning them;
                        // clients get server frames as read, since HandleFrameHeader rejects
                        // masked server frames.
                        if (this.IsServer && !this.IsProxy)
                        {
                            Frame.MaskPayload(frame);
                        }

                        onComplete(frame);
                        return;
                }
            }, onError);
        }

        public void ClientHandshake(string wsKey, string appSessionName, IHeaderContainer injectHeaders, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError)
        {
            // The Host value is the remote host, a colon and the port formatted invariantly, such
            // as "host:8443"; appSessionName becomes the request path.
            string wsHost = Format.AsInvariant($"{this._stream.RemoteUri.Host}:{this._stream.RemoteUri.Port}");
            this._webSocketHandshake.SendHandshakeRequest(wsKey, wsHost, this._stream, injectHeaders, appSessionName, onComplete, onError);
        }

        public void SendHandshakeResponse(IHeaderContainer requestHeaders, Action onComplete, Action<Exception> onError)
        {
            this._webSocketHandshake.SendHandshakeResponse(requestHeaders, this._stream, onComplete, onError);
        }

        public void SendErrorResponse(IHeaderContainer requestHeaders, WebSocketUpgradeValidatorResult validatorResult, Action onComplete, Action<Exception> onError)
        {
            this._webSocketHandshake.SendErrorResponse(requestHeaders, validatorResult, this._stream, onComplete, onError);
        }

        public void SendClose(WebSocketCloseCode closeCode)
        {
            // Sends the close without waiting; completion is ignored.
            this.SendCloseFrameAndCloseUnderlyingStream(new Frame(closeCode, this.IsClient), forceClose: false, onComplete: delegate { });
        }

        protected virtual void ReadFrame(Action<Frame> onComplete, Action<Exception> onError)
        {
            // The first two bytes hold the flags, opcode, mask bit and 7-bit length; the same
            // Frame instance is filled in by each later step.
            var header = new byte[2];
            var frame = new Frame();
            this._stream.ReadAll(header, 0, 2, delegate
            {
                this.HandleFrameHeader(header, frame, delegate
                {
                    onComplete(frame);
                }, onError);
            }, onError);
        }

        private void HandleFrameHeader(byte[] header, Frame frame, Action onComplete, Action<Exception> onError)
        {
            var payloadLength = frame.ParseFixedHeaderPart(header);
            // Reserved bits are not supported, so any set bit is a protocol error: a ProtocolError
            // close is sent and the stream force-closed, and only then is the error reported.
            if (frame.Rsv1 || frame.Rsv2 || frame.Rsv3)
            {
                this.SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.ProtocolError, this.IsClient), forceClose: true, onComplete: delegate
                {
                    var ex = new GeneralCommunicationException(CommunicationErrorType.WebSocketRsvSet);
                    onError(ex);
                });
                return;
            }

            // Client-to-server frames must be masked and server-to-client frames must not; either
            // violation closes the connection with ProtocolError.
            if (this.IsServer)
            {
                if (frame.Mask)
                {
                    // Keeps only the low seven bits of the parsed value, so 133 becomes 5; values
                    // 126 and 127 survive and select the extended length forms below.
                    payloadLength &= 127L;
                }
                else
                {
                    this.SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.ProtocolError, this.IsClient), forceClose: true, onComplete: delegate
                    {
                        var ex = new GeneralCommunicationException(CommunicationErrorType.WebSocketNoMask);
                        onError(ex);
                    });
                    return;
                }
            }
            else if (frame.Mask)
            {
                this.SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.ProtocolError, this.IsClient), forceClose: true, onComplete: delegate
                {
                    var ex = new GeneralCommunicationException(CommunicationErrorType.WebSocketUnexpectedMask);
                    onError(ex);
                });
                return;
            }

            // 126 means the real length is in the next 2 bytes and 127 means the next 8 bytes; 0
            // to 125 is the length itself.
            switch (payloadLength)
            {
                case 126L:
                    {
                        var lengthBytes = new byte[2];
                        this._stream.ReadAll(lengthBytes, 0, 2, delegate
                        {
                            payloadLength = lengthBytes.Parse16BitHeaderLength(0);
                            this.ReadMaskingKeyAndCloseCode(frame, payloadLength, onComplete, onError);
                        }, onError);
                    }

                    break;
                case 127L:
                    {
                        var lengthBytes = new byte[8];
                        this._stream.ReadAll(lengthBytes, 0, 8, delegate
                        {
                            payloadLength = lengthBytes.Parse64BitHeaderLength(0);
                            this.ReadMaskingKeyAndCloseCode(frame, payloadLength, onComplete, onError);
                        }, onError);
                    }

                    break;
                default:
                    this.ReadMaskingKeyAndCloseCode(frame, payloadLength, onComplete, onError);
                    break;
            }
        }

        private void ReadMaskingKeyAndCloseCode(Frame frame, long payloadLength, Action onComplete, Action<Exception> onError)
        {
            // Reads the 4-byte masking key and, for a close frame with payload, its 2-byte close
            // code in a single read: a masked close frame reads 6 bytes, an unmasked data frame
            // reads none.
            var bytesToRead = (frame.Mask ? 4 : 0) + (payloadLength > 0 && frame.IsCloseFrame ? 2 : 0);
            if (bytesToRead > 0)
            {
                var maskingKeyAndCloseCode = new byte[bytesToRead];
                this._stream.ReadAll(maskingKeyAndCloseCode, 0, maskingKeyAndCloseCode.Length, delegate
                {
                    var index = frame.ExtractMaskingKey(maskingKeyAndCloseCode, 0);
                    // Whatever count ExtractCloseCode consumes comes off the payload length, so a
                    // 10-byte close payload leaves 8 bytes of reason if the code took 2.
                    payloadLength -= frame.ExtractCloseCode(maskingKeyAndCloseCode, index);
                    this.ReadPayload(frame, payloadLength, onComplete, onError);
                }, onError);
            }
            else
            {
                this.ReadPayload(frame, payloadLength, onComplete, onError);
            }
        }

        private void ReadPayload(Frame frame, long payloadLength, Action onComplete, Action<Exception> onError)
        {
            // Read takes an int, so lengths below zero or above int.MaxValue from the extended
            // forms are refused with a ProtocolError close instead of being cast.
            if (payloadLength < 0 || payloadLength > int.MaxValue)
            {
                this.SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.ProtocolError, this.IsClient), forceClose: true, onComplete: delegate
                {
                    var ex = new ProtocolViolationException("WebSocket frame payload length is out of range.");
                    onError(ex);
                });
                return;
            }

            this._stream.Read((int)payloadLength, delegate (byte[] payload)
            {
                frame.Payload = payload;

                onComplete();
            }, onError);
        }

        private void SendCloseFrameAndCloseUnderlyingStream(Frame closeFrame, bool forceClose, Action onComplete)
        {
            // If a close already went out, only the stream is closed; otherwise the frame is sent
            // and the stream closed after the write. onComplete also runs on send failure, where
            // Send has already force-closed the stream.
            if (this.CloseSent)
            {
                this.CloseUnderlyingStream(forceClose);
                onComplete();
            }
            else
            {
                this.Send(closeFrame, onComplete: () => { this.CloseUnderlyingStream(forceClose); onComplete(); }, onError: delegate { onComplete(); });
            }
        }

        private void CloseUnderlyingStream(bool forceClose = false)
        {
            // Skips closing when there is no stream or it is already closed, so repeated calls
            // from Dispose, Send and Read do nothing after the first.
            if (this._stream == null || this._stream.Closed)
            {
                return;
            }

            if (forceClose)
            {
                this._stream.Close();
                return;
            }

            if (this.IsServer)
            {
                this._stream.Close();
            }
            else if(this.IsClient)
            {
                this._stream.Close();
            }
        }
    }
}
