/*
 * Models a single WebSocket frame as laid out by RFC 6455, in both directions. Outgoing frames are
 * built with the opcode/mask/payload constructors. The header bytes are cached and rebuilt lazily
 * by GenerateHeader whenever a setter flags _dirtyHeader, and FrameBytes lays out header, masking
 * key, close code and payload into one array. Incoming frames come from the byte-array
 * constructor, which hands each header section to the FrameExtensions helpers in order. Each
 * helper returns the number of bytes it consumed, and that count advances the offset. MaskPayload
 * XORs the payload in place; applying it twice with the same key restores the original bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public class Frame
    {
        /// <summary>
        /// Starts true so that the first read of Header generates it, even for a frame made by the
        /// parameterless constructor.
        /// </summary>
        private bool _dirtyHeader = true;
        private bool _fin;
        /// <summary>
        /// Cached header bytes; read them only through Header so a stale cache is rebuilt.
        /// </summary>
        private byte[] _header;
        private bool _mask;
        private WebSocketOpcode _opcode;
        private byte[] _payload;
        private bool _rsv1;
        private bool _rsv2;
        private bool _rsv3;

        public Frame()
        {

        }

        public Frame(WebSocketOpcode opcode, bool mask, byte[] payload = null, byte[] maskingKey = null)
        {
            if (opcode == WebSocketOpcode.Unknown)
                throw new ArgumentException("Cannot create frames with Opcode.Unknown", "opcode");

            // An empty or null payload is allowed only for Close, Ping and Pong; Text, Binary and
            // other opcodes throw.
            if (payload == null || payload.Length == 0)
            {
                if (opcode != WebSocketOpcode.Close && opcode != WebSocketOpcode.Ping && opcode != WebSocketOpcode.Pong) // payload-markers for close and ping/pong messages. The rest are binary or text and should require a payload
                {
                    throw new ArgumentNullException("payload");
                }
            }

            // When masking is requested without a key, a fresh random 4-byte key is generated.
            if (mask && maskingKey == null)
            {
                maskingKey = GenerateMaskingKey();
            }
            if (!mask && maskingKey != null)
            {
                throw new ArgumentException("Mask bit not requested, but masking key supplied anyway", "maskingKey");
            }
            if (maskingKey != null && maskingKey.Length != 4)
            {
                throw new ArgumentException("Mask must be a byte array of length 4", "maskingKey");
            }


            // Constructed frames are single, final fragments.
            Fin = true;
            Opcode = opcode;
            // A close frame starts with CloseCode Unknown, so PayloadLength leaves out the 2
            // close-code bytes until a real code is assigned.
            if (IsCloseFrame) { CloseCode = WebSocketCloseCode.Unknown; }
            Mask = mask;
            MaskingKey = maskingKey;
            // Payload is assigned last; its setter flags the header for regeneration when the
            // length changes.
            Payload = payload;
        }

        /// <summary>
        /// Builds a close frame through the opcode constructor and then replaces the Unknown close
        /// code. PayloadLength then counts 2 extra bytes, so a 3-byte reason gives a PayloadLength
        /// of 5.
        /// </summary>
        public Frame(WebSocketCloseCode closeCode, bool mask, byte[] payload = null, byte[] maskingKey = null)
            : this(WebSocketOpcode.Close, mask, payload, maskingKey)
        {
            if (closeCode == WebSocketCloseCode.Unknown)
                throw new ArgumentException("Cannot create frames with CloseCode.Unknown", "closeCode");
            CloseCode = closeCode;
        }

        public Frame(byte[] frameBytes)
        {
            if (frameBytes == null)
            {
                throw new ArgumentNullException("frameBytes");
            }

            // Reads the first two bytes (flags, opcode, mask bit and the 7-bit length). The values
            // 126 and 127 signal an extended length field.
            long payloadLength = this.ParseFixedHeaderPart(frameBytes);

            int headerLength;
            if (payloadLength == 126) // The following 2 bytes are interpreted as a 16-bit unsigned integer are the payload length (included close bytes)
            {
                payloadLength = FrameExtensions.Parse16BitHeaderLength(frameBytes, 2);
                headerLength = 4;
            }
            else if (payloadLength == 127) // The following 8 bytes are interpreted as a 64-bit unsigned integer (the most significant bit MUST be 0) (included close bytes)
            {
                payloadLength = FrameExtensions.Parse64BitHeaderLength(frameBytes, 2);
                headerLength = 10;
            }
            else // The payload length is a 7-bit integer.
            {
                headerLength = 2;
            }

            // The masking key, if present, follows the extended length field, so the running
            // header length moves past it.
            headerLength += this.ExtractMaskingKey(frameBytes, headerLength);

            // For close frames the 2-byte close code sits inside the declared payload length. A
            // declared length of 5 becomes a close code plus 3 payload bytes.
            if (payloadLength > 0)
            {
                var closeCodeLength = this.ExtractCloseCode(frameBytes, headerLength);
                headerLength += closeCodeLength;
                payloadLength -= closeCodeLength;
            }

            if (payloadLength > 0)
            {
                // Payload bytes are stored as received, so a masked frame still holds masked data;
                // MaskPayload reverses that.
                this.ExtractPayload(frameBytes, headerLength, payloadLength);
            }
        }

        private void GenerateHeader()
        {


            // Chooses the length encoding: up to 125 fits in the second byte (2-byte header), up
            // to 65535 uses 126 plus 16 bits (4 bytes), and anything larger uses 127 plus 64 bits
            // (10 bytes). For example, 300 gives a 4-byte header.
            var extendedPayloadLength = (PayloadLength <= 125 ? 1 : (PayloadLength <= 65535 ? 3 : 9));

            Header = new byte[1 + extendedPayloadLength];
            // The opcode fills the low four bits of the first byte; FIN and the three reserved
            // bits are then added above it.
            Header[0] = (byte)Opcode;
            Header[0] += (byte)(Fin ? 128 : 0);
            Header[0] |= (byte)(Rsv1 ? 64 : 0); //0100 0000
            Header[0] |= (byte)(Rsv2 ? 32 : 0); //0010 0000
            Header[0] |= (byte)(Rsv3 ? 16 : 0); //0001 0000

            switch (extendedPayloadLength)
            {
                case 1:
                    Header[1] = (byte)PayloadLength;
                    break;
                case 3:
                    {
                        // Lengths are written in network (big-endian) byte order, so the bytes are
                        // reversed on little-endian hosts.
                        byte[] bytes = BitConverter.GetBytes((UInt16)PayloadLength);
                        Header[1] = 126;
                        if (BitConverter.IsLittleEndian) { Array.Reverse(bytes); }
                        Array.Copy(bytes, 0, Header, 2, bytes.Length);
                    }
                    break;

                case 9:
                    {
                        byte[] bytes = BitConverter.GetBytes((UInt64)PayloadLength);
                        Header[1] = 127;
                        if (BitConverter.IsLittleEndian) { Array.Reverse(bytes); }
                        Array.Copy(bytes, 0, Header, 2, bytes.Length); // Except if payload larger than InstrinsicMax, assuming its last bit is 0	
                    }
                    break;
            }

            // The mask flag is the top bit of the second byte, OR'd in after the length value is
            // written.
            if (Mask) Header[1] |= 128;
        }

        #region Properties
        /// <summary>
        /// Final fragment of a message
        /// </summary>
        public bool Fin
        {
            get { return _fin; }
            set
            {
                if (_fin != value) { _fin = value; _dirtyHeader = true; }
            }
        }

        /// <summary>
        /// Reserved for future use
        /// </summary>
        public bool Rsv1
        {
            get { return _rsv1; }
            set
            {
                if (_rsv1 != value) { _rsv1 = value; _dirtyHeader = true; }
            }
        }

        /// <summary>
        /// Reserved for future use
        /// </summary>
        public bool Rsv2
        {
            get { return _rsv2; }
            set
            {
                if (_rsv2 != value) { _rsv2 = value; _dirtyHeader = true; }
            }
        }

        /// <summary>
        /// Reserved for future use
        /// </summary>
        public bool Rsv3
        {
            get { return _rsv3; }
            set
            {
                if (_rsv3 != value) { _rsv3 = value; _dirtyHeader = true; }
            }
        }

        /// <summary>
        /// Type of message contained in this fragment.
        /// </summary>
        public WebSocketOpcode Opcode
        {
            get { return _opcode; }
            set
            {
                if (_opcode != value) { _opcode = value; _dirtyHeader = true; }
            }
        }

        /// <summary>
        /// Reason for closing. Will typically be Unknown if this frame is not a close message.
        /// </summary>
        public WebSocketCloseCode CloseCode { get; set; }

        /// <summary>
        /// True if a masking key is provided (which will be used automatically when computing FrameBytes)
        /// </summary>
        public bool Mask
        {
            get { return _mask; }
            set
            {
                if (_mask != value) { _mask = value; _dirtyHeader = true; }
            }
        }

        /// <summary>
        /// The actual length of this packet in number of bytes.
        /// </summary>
        public Int64 PayloadLength
        {
            // Counts 2 bytes for a close code only when it is known, plus the payload length. A
            // close frame with code and 3-byte payload gives 5; a null payload with no code gives
            // 0.
            get
            {
                Int64 length = 0;

                if (IsCloseFrame && CloseCode != WebSocketCloseCode.Unknown)
                { length = 2; }
                if (Payload != null)
                {
                    length += Payload.Length;
                }

                return length;
            }
        }

        /// <summary>
        /// The header of this frame, including any extended payload length.
        /// </summary>
        public byte[] Header
        {
            // Rebuilt on demand when any header-affecting property has changed since the last
            // build.
            get
            {
                if (_dirtyHeader) { GenerateHeader(); }
                return _header;
            }
            private set
            {
                _header = value;
                _dirtyHeader = false;
            }
        }

        /// <summary>
        /// Supplied as a part of transmitted frames. Set automatically for outgoing frames. A length of byte[4]
        /// </summary>
        public Byte[] MaskingKey { get; set; }

        /// <summary>
        /// The actual payload. If the frame contains close code, this will be the second payload byte and beyond. Use CloseCode to access the first two bytes.
        /// </summary>
        public Byte[] Payload
        {
            get { return _payload; }
            // The header is flagged for rebuild when the first non-null payload is set, or when a
            // non-null payload of a different length replaces the old one, because the header
            // encodes the length.
            set
            {
                if (_payload == null)
                {
                    if (value != null)
                    {
                        _payload = value;
                        _dirtyHeader = true;
                    }
                }
                else
                {
                    if (value != null)
                        _dirtyHeader |= !(_payload.Length == value.Length);
                    _payload = value;
                }
            }
        }

        /// <summary>
        /// (Raw) frame as it would be transmitted.
        /// </summary>
        public Byte[] FrameBytes
        {
            // Layout: header, then the 4-byte masking key if Mask is set, then the 2-byte close
            // code if known, then the payload. Only the close code is XORed here; payload bytes
            // are copied exactly as stored.
            get
            {
                byte[] frameBytes = new byte[TotalLength];
                Array.Copy(this.Header, frameBytes, this.Header.Length);

                if (Mask) { Array.Copy(MaskingKey, 0, frameBytes, this.Header.Length, 4); }

                bool hadClose = false;
                if (IsCloseFrame && CloseCode != WebSocketCloseCode.Unknown)
                {
                    hadClose = true;
                    var bytes = BitConverter.GetBytes((UInt16)CloseCode); // close code should never use UInt64
                    if (BitConverter.IsLittleEndian) { Array.Reverse(bytes); }
                    // The close code occupies the first two payload positions, so it is masked
                    // with key bytes 0 and 1.
                    if (Mask) { bytes[0] ^= MaskingKey[0]; bytes[1] ^= MaskingKey[1]; }
                    Array.Copy(bytes, 0, frameBytes, this.Header.Length + (Mask ? 4 : 0), bytes.Length);
                }

                if (Payload != null)
                {
                    // PayloadLength minus the close-code bytes equals Payload.Length, so this
                    // copies the whole stored payload.
                    Array.Copy(Payload, 0, frameBytes, this.Header.Length + (Mask ? 4 : 0) + (hadClose ? 2 : 0), PayloadLength - (hadClose ? 2 : 0));
                }

                return frameBytes;
            }
        }

        /// <summary>
        /// Total length of this packet in byes.
        /// </summary>
        public long TotalLength
        {
            get
            {

                // For example, a masked frame with a 300-byte payload is 4 + 4 + 300 = 308 bytes.
                return this.Header.Length + (Mask ? 4 : 0) + (PayloadLength);
            }
        }

        /// <summary>
        /// The ASCII/UTF8 string contained in this packet (if any).
        /// </summary>
        public String PayloadString
        {
            get
            {
                // Decodes the stored bytes as UTF-8, so a masked payload reads as masked bytes
                // unless it is unmasked first.
                return new UTF8Encoding().GetString(Payload);
            }
        }
        #endregion //Properties

        #region Utility
        /// <summary>
        /// Builds a one-line description for logging. Binary payloads are never printed; text
        /// payloads are printed unless omitPayload is set.
        /// </summary>
        public string TraceString(bool omitPayload, bool maskPayload)
        {
            var info = new StringBuilder();
            info.Append("Fin: " + Fin.ToString());
            info.Append(", Opcode: " + Opcode.ToString());
            if (IsCloseFrame) { info.Append(", CloseCode: " + CloseCode.ToString()); }
            info.Append(", Mask: " + Mask.ToString());
            info.Append(", PayloadLength: " + PayloadLength.AsInvariant());
            info.Append(", Raw header: " + BitConverter.ToString(Header));
            if (Mask) { info.Append(", MaskingKey: " + BitConverter.ToString(MaskingKey)); }

            if (omitPayload)
            {
                info.Append(", Payload omitted");
            }
            else
            {
                if (Opcode == WebSocketOpcode.Binary)
                {
                    info.Append(", Binary payload omitted");
                }
                else
                {
                    if (Payload == null)
                    {
                        info.Append(", Payload: <null>");
                    }
                    else
                    {
                        // Temporarily XORs the payload in place to show readable text, then
                        // applies the same XOR again to put the bytes back. Payload is modified
                        // between these two calls.
                        if (Mask && maskPayload) { MaskPayload(this); }
                        info.Append(", Payload: " + PayloadString);
                        if (Mask && maskPayload) { MaskPayload(this); }
                    }
                }
            }

            return info.ToString();
        }

        public Boolean IsCloseFrame
        {
            get
            {
                return Opcode == WebSocketOpcode.Close;
            }
        }

        public Boolean IsControlFrame
        {
            get
            {
                return IsControlOpCode(Opcode);
            }
        }

        /// <summary>
        /// Unknown is counted as a control opcode along with Close, Ping and Pong.
        /// </summary>
        public static Boolean IsControlOpCode(WebSocketOpcode webSocketOpcode)
        {
            return (webSocketOpcode == WebSocketOpcode.Close ||
                    webSocketOpcode == WebSocketOpcode.Ping ||
                    webSocketOpcode == WebSocketOpcode.Pong ||
                    webSocketOpcode == WebSocketOpcode.Unknown);
        }

        /// <summary>
        /// Draws the 4 key bytes from the cryptographic random number generator.
        /// </summary>
        public static byte[] GenerateMaskingKey()
        {
            var maskingKey = new byte[4];
            using (var random = RandomNumberGenerator.Create())
            {
                random.GetBytes(maskingKey);
            }
            return maskingKey;
        }
        #endregion Utility

        /// <summary>
        /// XORs each payload byte with the masking key in place. The operation is its own inverse,
        /// so it both masks and unmasks.
        /// </summary>
        public static void MaskPayload(Frame frame)
        {
            // An unmasked frame or a null payload is left unchanged with no error.
            if (!frame.Mask || frame.Payload == null)
            {
                return;
            }

            if (frame.MaskingKey == null || frame.MaskingKey.Length != 4)
            {
                throw new GeneralCommunicationException(CommunicationErrorType.WebSocketNoMask);
            }

            // When a close code is present it takes key bytes 0 and 1, so the payload continues at
            // index 2. For example, payload byte 0 uses key[2], byte 1 uses key[3] and byte 2 uses
            // key[0].
            var keyOffset = (frame.IsCloseFrame && frame.CloseCode != WebSocketCloseCode.Unknown) ? 2 : 0;
            if (frame.Payload != null)
            {
                for (var i = 0; i < frame.Payload.Length; i++)
                {
                    frame.Payload[i] = (byte)(frame.Payload[i] ^ frame.MaskingKey[(i + keyOffset) % 4]);
                }
            }
        }
    }
}
