/*
 * Wraps an asynchronous byte stream as one end of a WebSocket connection, acting as either client
 * or server as the configuration sets. Outgoing frames go through Send, which masks client frames
 * and writes them. Incoming frames go through Read, which chains ReadFrame, HandleFrameHeader,
 * ReadMaskingKeyAndCloseCode and ReadPayload as callbacks, each reading the next part of the
 * frame. The CloseSent and CloseReceived flags record the closing exchange, and the stream is
 * closed once close frames have gone both ways. Handshake calls are handed to the
 * IWebSocketHandshake built in the constructor.
 */
namespace SelneTro.Common.Communication.WebSocketProtocol
{
    using System;
    using System.Net;
    using System.Reflection;
    using Header;
    using Logging;
    using ExtendedFramework;
    using ExtendedFramework.Extensions;

    [CLSCompliant(false)]
    public class WebSocket : IWebSocket
    {
        #region Private

        /// <summary>
        /// Resolved once per type and passed to the log manager so audit entries are tagged with
        /// this class.
        /// </summary>
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
        private readonly IQSLog _auditLog;
        /// <summary>
        /// Guards the test-and-set of CloseSent in Send, so two racing close frames cannot both be
        /// written.
        /// </summary>
        private readonly object _closeSentLock;
        private readonly DisposeLock _disposeLock;
        private readonly IAsyncStream _stream;
        protected readonly IWebSocketHandshake _webSocketHandshake;

        #endregion

        #region Constructors

        public WebSocket(WebSocketConfiguration wsConfiguration, IQSLogManager logManager, Func<ParseHeaderConfig, IWebSocketHandshake> newHandshake)
        {
            if (wsConfiguration == null)
            {
                throw new ArgumentNullException("wsConfiguration");
            }

            if (logManager == null)
            {
                throw new ArgumentNullException("logManager");
            }

            if (newHandshake == null)
            {
                throw new ArgumentNullException("newHandshake");
            }

            _stream = wsConfiguration.AsyncStream;
            IsClient = wsConfiguration.IsClient;

            // A client always builds a handshake. A server accepts the connection only if the
            // upgrade request carried a Sec-WebSocket-Version header, and otherwise fails with a
            // 400 bad-protocol-version error.
            if (IsClient ||
                wsConfiguration.RequestHeaders.ContainsKey("Sec-WebSocket-Version"))
            {
                _webSocketHandshake = newHandshake(wsConfiguration.ParseConfig);
            }
            else
            {
                throw new GeneralCommunicationException(CommunicationErrorType.WebSocketBadProtocolVersion, 400);
            }

            _closeSentLock = new object();
            _disposeLock = new DisposeLock();
            _auditLog = logManager.GetLogger(Facility.Server, _declaringType);
        }

        #endregion

        #region Public

        #region Dispose

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Returns at once when the dispose lock reports disposed. If a close frame has already
        /// gone either way, the stream is force-closed directly. Otherwise a GoingAway close frame
        /// is sent first and the stream is then force-closed whatever the send outcome.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (_disposeLock.Disposed)
            {
                return;
            }

            if (disposing)
            {
                if (CloseSent || CloseReceived)
                {
                    CloseUnderlyingStream(true);
                }
                else
                {
                    SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.GoingAway, IsClient), true, () => { });
                }
            }
        }

        #endregion

        #region Definitions

        public bool IsClient { get; private set; }

        public bool IsServer
        {
            get { return !IsClient; }
        }

        /// <summary>
        /// When true, Send skips masking, Read hands pings to the caller instead of answering them,
        /// and incoming server frames are not unmasked.
        /// </summary>
        public virtual bool IsProxy
        {
            get { return false; }
        }

        public bool CloseSent { get; private set; }

        public bool CloseReceived { get; private set; }

        public EndPoint LocalEndPoint { get { return _stream.LocalEndPoint; } }

        public EndPoint RemoteEndPoint { get { return _stream.RemoteEndPoint; } }

        public event EventHandler AboutToSendFrame;

        public event EventHandler FrameSent;

        public event EventHandler FrameRead;

        #endregion

        #region Read/write

        /// <summary>
        /// Refuses any frame once CloseSent is set. For a close frame, the flag is read and set
        /// under the lock. A second close frame that loses the race gets WebSocketSendOnClosed,
        /// while the first one goes out.
        /// </summary>
        public void Send(Frame frame, Action onComplete, Action<Exception> onError)
        {
            if (CloseSent)
            {
                onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketSendOnClosed));
                return;
            }

            var sendOnClosed = false;
            if (frame.IsCloseFrame)
            {
                lock (_closeSentLock)
                {
                    sendOnClosed = CloseSent;
                    CloseSent = true;
                }
            }

            if (sendOnClosed)
            {
                onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketSendOnClosed));
                return;
            }

            // Client frames are masked before writing unless this instance is a proxy.
            if (IsClient && !IsProxy)
            {
                Frame.MaskPayload(frame);
            }

            AboutToSendFrame.SafeInvoke(this, new WebSocketEventArgs { Frame = frame });
            // The write completion raises FrameSent and flushes. If this was our close frame and
            // the peer's close has already arrived, it also closes the stream, finishing the
            // closing exchange. A write failure is logged at debug level, force-closes the stream
            // and reaches the caller's onError.
            _stream.Write(frame.FrameBytes, 0, (int) frame.TotalLength, () =>
            {
                FrameSent.SafeInvoke(this, new WebSocketEventArgs { Frame = frame });
                _stream.Flush();
                if (frame.IsCloseFrame && CloseReceived)
                {
                    CloseUnderlyingStream();
                }

                onComplete();
            }, exception =>
            {
                if (_auditLog.IsDebugEnabled)
                {
                    _auditLog.Debug("Failed to send web socket frame " + _stream.LocalEndPoint + " <-> " + _stream.RemoteEndPoint + " ; " + frame.TraceString(true, IsClient && !IsProxy), exception);
                }

                CloseUnderlyingStream(true);
                onError(exception);
            });
        }

        /// <summary>
        /// Reads one frame and sorts it by opcode. A Close sets CloseReceived and replies with
        /// NormalClosure before handing the frame to the caller; no reply is sent if our close
        /// already went out. A Ping is answered with a Pong carrying the same payload, and then
        /// another frame is read, so the caller only ever sees the next non-ping frame. Other
        /// frames reach a server after Frame.MaskPayload is applied to them.
        /// </summary>
        public void Read(Action<Frame> onComplete, Action<Exception> onError)
        {
            if (CloseReceived)
            {
                onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketReadOnClosed));
                return;
            }

            ReadFrame(frame =>
            {
                FrameRead.SafeInvoke(this, new WebSocketEventArgs { Frame = frame });

                switch (frame.Opcode)
                {
                    case WebSocketOpcode.Close:
                        CloseReceived = true;
                        SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.NormalClosure, IsClient), forceClose: false,
                          onComplete: () =>
                          {
                              onComplete(frame);
                          });
                        break;
                    case WebSocketOpcode.Ping:
                        if (!IsProxy)
                        {
                            Send(new Frame(WebSocketOpcode.Pong, IsClient, frame.Payload), () => Read(onComplete, onError), onError);
                        }
                        else
                        {
                            onComplete(frame);
                        }

                        break;
                    default:
                        if (IsServer && !IsProxy)
                        {
                            Frame.MaskPayload(frame);
                        }

                        onComplete(frame);
                        break;
                }
            }, onError);
        }

        #endregion

        #region Handshakes

        public void ClientHandshake(string wsKey, string appSessionName, IHeaderContainer injectHeaders, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError)
        {
            // The handshake gets the remote address as host:port, taken from the stream's
            // RemoteUri.
            var remoteEndPoint = _stream.RemoteUri.Host + ":" + _stream.RemoteUri.Port;
            _webSocketHandshake.SendHandshakeRequest(wsKey, remoteEndPoint, _stream, injectHeaders, appSessionName, onComplete, onError);
        }

        public void SendHandshakeResponse(IHeaderContainer requestHeaders, Action onComplete, Action<Exception> onError)
        {
            _webSocketHandshake.SendHandshakeResponse(requestHeaders, _stream, onComplete, onError);
        }

        public void SendErrorResponse(IHeaderContainer requestHeaders, WebSocketUpgradeValidatorResult validatorResult, Action onComplete, Action<Exception> onError)
        {
            _webSocketHandshake.SendErrorResponse(requestHeaders, validatorResult, _stream, onComplete, onError);
        }

        #endregion

        /// <summary>
        /// Sends the given close code without forcing the close. The stream closes only after the
        /// frame is written.
        /// </summary>
        public void SendClose(WebSocketCloseCode closeCode)
        {
            SendCloseFrameAndCloseUnderlyingStream(new Frame(closeCode, IsClient), forceClose: false, onComplete: () => { });
        }

        #endregion

        #region Protected

        /// <summary>
        /// Reads exactly the two fixed header bytes into a new Frame, then continues in
        /// HandleFrameHeader. It is virtual so a subclass can replace how frames are read.
        /// </summary>
        protected virtual void ReadFrame(Action<Frame> onComplete, Action<Exception> onError)
        {
            var header = new byte[2];
            var frame = new Frame();

            _stream.ReadAll(header, 0, 2, () => { HandleFrameHeader(header, frame, () => onComplete(frame), onError); }, onError);
        }

        #endregion

        #region Private

        #region ReadFrame

        private void HandleFrameHeader(byte[] header, Frame frame, Action onComplete, Action<Exception> onError)
        {
            // The fixed part gives the seven-bit length field and the flag bits the checks below
            // rely on.
            var payloadLength = frame.ParseFixedHeaderPart(header);
            // Any reserved bit set is a protocol error. A ProtocolError close frame is sent, the
            // stream is force-closed, and the caller gets WebSocketRsvSet.
            if (frame.Rsv1 || frame.Rsv2 || frame.Rsv3)
            {
                SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.ProtocolError, IsClient), forceClose: true,
                  onComplete: () => onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketRsvSet)));
                return;
            }

            // A server demands masked frames and fails with WebSocketNoMask otherwise. A client
            // fails with WebSocketUnexpectedMask when a frame is masked.
            if (IsServer)
            {
                if (frame.Mask)
                {
                    payloadLength &= 0x7F;
                }

                if (!frame.Mask)
                {
                    SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.ProtocolError, IsClient), forceClose: true,
                        onComplete: () => onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketNoMask)));
                    return;
                }
            }
            else if (frame.Mask)
            {
                SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.ProtocolError, IsClient), forceClose: true,
                    onComplete: () => onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketUnexpectedMask)));
                return;
            }

            // Only the values 126 and 127 reach this branch. For example, 126 gives case 0, where
            // two more bytes are read as a 16-bit length. 127 gives case 1, where eight bytes are
            // read as a 64-bit length. Values up to 125 are the payload length itself.
            if (payloadLength > 125 && payloadLength < 126 + 2)
            {
                switch (payloadLength - 126)
                {
                    case 0:
                        var lengthBytes = new byte[2];
                        _stream.ReadAll(lengthBytes, 0, 2, () =>
                        {
                            payloadLength = frame.Parse16BitHeaderLength(lengthBytes);
                            ReadMaskingKeyAndCloseCode(frame, payloadLength, onComplete, onError);
                        }, onError);
                        break;
                    case 1:
                        lengthBytes = new byte[8];
                        _stream.ReadAll(lengthBytes, 0, 8, () =>
                        {
                            payloadLength = frame.Parse64BitHeaderLength(lengthBytes);
                            ReadMaskingKeyAndCloseCode(frame, payloadLength, onComplete, onError);
                        }, onError);
                        break;
                }

                return;
            }

            ReadMaskingKeyAndCloseCode(frame, payloadLength, onComplete, onError);
        }

        /// <summary>
        /// Reads the four-byte masking key, plus two close-code bytes for a close frame with a
        /// payload, in one read. A masked close frame needs 6 bytes, and an unmasked data frame
        /// needs none and goes straight to ReadPayload.
        /// </summary>
        private void ReadMaskingKeyAndCloseCode(Frame frame, long payloadLength, Action onComplete, Action<Exception> onError)
        {
            var readMaskingKey = frame.Mask;
            var readCloseCode = payloadLength > 0 && frame.IsCloseFrame;
            var readBytes = (readMaskingKey ? 4 : 0) + (readCloseCode ? 2 : 0);

            if (readBytes > 0)
            {
                var buffer = new byte[readBytes];
                _stream.ReadAll(buffer, 0, buffer.Length, () =>
                {
                    // ExtractMaskingKey returns the index just past the key, which is where the
                    // close code starts.
                    var index = frame.ExtractMaskingKey(buffer, 0);
                    // The count returned by ExtractCloseCode is taken off the length, so
                    // ReadPayload reads only the bytes left after the close code.
                    payloadLength -= frame.ExtractCloseCode(buffer, index);
                    ReadPayload(frame, payloadLength, onComplete, onError);
                }, onError);
                return;
            }

            ReadPayload(frame, payloadLength, onComplete, onError);
        }

        private void ReadPayload(Frame frame, long payloadLength, Action onComplete, Action<Exception> onError)
        {
            // The length must fit the int count the stream's Read takes. A negative value, which
            // can come from the close-code subtraction, or one above int.MaxValue ends in a
            // ProtocolError close and a ProtocolViolationException.
            if (payloadLength < 0 || payloadLength > int.MaxValue)
            {
                SendCloseFrameAndCloseUnderlyingStream(new Frame(WebSocketCloseCode.ProtocolError, IsClient), forceClose: true,
                    onComplete: () => onError(new ProtocolViolationException("Invalid web socket frame payload length.")));
                return;
            }

            _stream.Read((int) payloadLength, payload =>
            {
                frame.Payload = payload;
                onComplete();
            }, onError);
        }

        #endregion

        #region Misc

        /// <summary>
        /// If a close frame has already been sent, this only closes the stream and completes.
        /// Otherwise it sends closeFrame and closes the stream on success. A send failure still
        /// calls onComplete rather than reporting the exception, and Send's own error path has
        /// already force-closed the stream by then.
        /// </summary>
        private void SendCloseFrameAndCloseUnderlyingStream(Frame closeFrame, bool forceClose, Action onComplete)
        {
            if (CloseSent)
            {
                CloseUnderlyingStream(forceClose);
                onComplete();
                return;
            }

            Send(closeFrame, () =>
            {
                CloseUnderlyingStream(forceClose);
                onComplete();
            }, exception => onComplete());
        }

        /// <summary>
        /// Does nothing when there is no stream or it is already closed. Otherwise it closes the
        /// stream.
        /// </summary>
        private void CloseUnderlyingStream(bool forceClose = false)
        {
            if (_stream == null || _stream.Closed)
            {
                return;
            }

            if (forceClose)
            {
                _stream.Close();
                return;
            }

            if (IsServer)
            {
                _stream.Close();
                return;
            }

            if (IsClient)
            {
                _stream.Close();
            }
        }

        #endregion

        #endregion
    }
}
