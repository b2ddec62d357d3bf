/*
 * Implements both sides of the RFC 6455 opening handshake over an IAsyncStream. As a server, it
 * answers an upgrade request with a 101 response whose accept key is the Base64 SHA-1 of the
 * client's key plus the protocol GUID. On failure it sends a plain-text error carrying the
 * validator's status code instead. As a client, it writes a GET upgrade request with a Base64 key,
 * then reads the reply through the header parser built in the constructor. It checks the status
 * and accept key before handing the headers on, and every write reports through onComplete and
 * onError callbacks.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using SelneTro.Communication.Communication.Header;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public class Rfc6455Handshake : IWebSocketHandshake
    {
        public const string WS_KEY_HEADER = "Sec-WebSocket-Key";
        /// <summary>
        /// Fixed GUID that RFC 6455 appends to the client key before hashing; the server response
        /// and the client check both use it, so the computed accept keys can only match if both
        /// sides use the same value.
        /// </summary>
        public const string SEC_WEBSOCKET_ACCEPT_RESPONSE_ID = "258EAFA5-E914-47DA-95CA-C5AB0DC85B11";
        /// <summary>
        /// Resolved once at construction and sent as Sec-WebSocket-Origin in every client request
        /// this instance writes.
        /// </summary>
        private readonly string _environmentHostName;
        private readonly IHeaderParser _headerParser;

        public Rfc6455Handshake(IDnsHandler dnsHandler, Func<ParseHeaderConfig, IHeaderParser> newHeaderParser, ParseHeaderConfig parseHeaderConfig)
        {
            if (dnsHandler == null)
            {
                throw new ArgumentNullException("dnsHandler");
            }
            if (newHeaderParser == null)
            {
                throw new ArgumentNullException("newHeaderParser");
            }
            if (parseHeaderConfig == null)
            {
                throw new ArgumentNullException("parseHeaderConfig");
            }
            // The parser is built once from the factory and config and reused for every handshake
            // response this instance reads.
            _headerParser = newHeaderParser(parseHeaderConfig);
            _environmentHostName = dnsHandler.FindDnsMachineForLocalhost();
        }

        public void SendHandshakeResponse(IHeaderContainer requestHeaders, IAsyncStream clientStream, Action onComplete, Action<Exception> onError)
        {
            if (requestHeaders == null)
            {
                throw new ArgumentNullException("requestHeaders");
            }
            if (clientStream == null)
            {
                throw new ArgumentNullException("clientStream");
            }
            if (onComplete == null)
            {
                throw new ArgumentNullException("onComplete");
            }
            if (onError == null)
            {
                throw new ArgumentNullException("onError");
            }
            byte[] hash;
            using (SHA1 sha1 = new SHA1CryptoServiceProvider())
            {
                // The request's key header value is concatenated as-is with the GUID; SHA-1 yields
                // 20 bytes, which Base64 turns into a 28-character accept key.
                hash = sha1.ComputeHash(Encoding.ASCII.GetBytes(requestHeaders[WS_KEY_HEADER] + SEC_WEBSOCKET_ACCEPT_RESPONSE_ID));
            }
            string acceptKey = Convert.ToBase64String(hash);
            // The empty line after the accept header ends the header block; no body follows a
            // successful upgrade.
            string response = "HTTP/1.1 101 Web Socket Protocol Handshake\r\nUpgrade: WebSocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + acceptKey + "\r\n\r\n";
            byte[] bytes = Encoding.UTF8.GetBytes(response);
            clientStream.Write(bytes, 0, bytes.Length, onComplete, onError);
        }

        public void SendErrorResponse(IHeaderContainer requestHeaders, WebSocketUpgradeValidatorResult validatorResult, IAsyncStream clientStream, Action onComplete, Action<Exception> onError)
        {
            if (requestHeaders == null)
            {
                throw new ArgumentNullException("requestHeaders");
            }

            if (clientStream == null)
            {
                throw new ArgumentNullException("clientStream");
            }

            if (validatorResult == null)
            {
                throw new ArgumentNullException("validatorResult");
            }

            if (onComplete == null)
            {
                throw new ArgumentNullException("onComplete");
            }

            if (onError == null)
            {
                throw new ArgumentNullException("onError");
            }

            // Content-Length is the UTF-8 byte count, not the character count: the message "Bad
            // key" gives 7, while a two-byte character such as 'é' adds 2 rather than 1.
            var content = Encoding.UTF8.GetBytes(validatorResult.ErrorMessage);
            var response = new HttpResponseHeaders
            {
                Code = validatorResult.StatusCode.ToString(CultureInfo.InvariantCulture),
                Reason = HttpConstants.GetReasonPhrase(validatorResult.StatusCode),
                ["Connection"] = "close",
                ["Content-Type"] = "text/plain",
                ["Content-Length"] = content.Length.ToString(CultureInfo.InvariantCulture),
                ["Cache-Control"] = "no-store"
            };

            // Headers are written first and the body only from their completion callback, so the
            // two writes never interleave; an empty message completes straight after the headers.
            response.WriteToStream(skipCacheValidatorHeaders: false, stream: clientStream, 
                onComplete: () =>
                {
                    if (content.Length > 0)
                    {
                        clientStream.Write(content, 0, content.Length, onComplete, onError);
                    }
                    else
                    {
                        onComplete.Invoke();
                    }
                },
                onError: onError);
        }

        public void SendHandshakeRequest(string wsKey, string wsHost, IAsyncStream stream, IHeaderContainer injectHeaders, string path, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError)
        {
            if (wsKey == null)
            {
                throw new ArgumentNullException("wsKey");
            }
            if (wsKey.Length < 16)
            {
                throw new ArgumentException("Sec-WebSocket-Key must be 16 bytes (before Base64 encoding)");
            }
            // Only the first 16 characters are used, each as one ASCII byte, giving a 24-character
            // Base64 key; wsKey is replaced before the write callback captures it, so validation
            // later hashes the exact string that went on the wire.
            wsKey = Convert.ToBase64String(Encoding.ASCII.GetBytes(wsKey.Substring(0, 16)));
            // A null or empty path becomes the root so the request line stays well-formed.
            if (string.IsNullOrEmpty(path))
            {
                path = "/";
            }
            var text = "GET " + path + " HTTP/1.1\r\nHost: " + wsHost + "\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Key: " + wsKey + "\r\nSec-WebSocket-Origin: " + this._environmentHostName + "\r\nSec-WebSocket-Version: 13\r\n";
            // Caller headers follow the fixed ones, one line each in HeaderKeys order;
            // injectHeaders has no null check and must not be null.
            text += injectHeaders.HeaderKeys.Aggregate("", (current, headerKey) => current + headerKey + ": " + injectHeaders[headerKey] + "\r\n");
            // The final empty line closes the header block.
            text += "\r\n";
            var bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length, delegate
            {
                this.OnHandshakeRequestWritten(wsKey, stream, onComplete, onError);
            }, onError);
        }

        private void OnHandshakeRequestWritten(string key, IAsyncStream stream, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError)
        {
            // Response parsing starts only after the request is fully written; validation runs
            // before onComplete, so the caller only receives responses that passed both checks.
            this._headerParser.ParseResponseHeaders(stream, delegate(IHttpResponseHeaders response)
            {
                ValidateHandshakeResponse(key, response);
                onComplete.Invoke(response);
            }, onError);
        }

        private static void ValidateHandshakeResponse(string key, IHttpResponseHeaders response)
        {
            if (response == null)
            {
                throw new ArgumentNullException("response");
            }

            // Any status other than 101 Switching Protocols means the server refused the upgrade,
            // for example a 400 error response.
            if (response.Code != "101")
            {
                throw new GeneralCommunicationException(CommunicationErrorType.WebSocketConnectionNotAccepted);
            }
            byte[] hash;
            using (SHA1 sha1 = new SHA1CryptoServiceProvider())
            {
                hash = sha1.ComputeHash(Encoding.ASCII.GetBytes(key + SEC_WEBSOCKET_ACCEPT_RESPONSE_ID));
            }
            string expectedAcceptKey = Convert.ToBase64String(hash);
            // The accept header must equal the Base64 SHA-1 of the key we sent plus the GUID,
            // which shows the server processed this request's key.
            if (response["Sec-WebSocket-Accept"] != expectedAcceptKey)
            {
                throw new GeneralCommunicationException(CommunicationErrorType.WebSocketBadResponseKey);
            }
        }
    }
}
