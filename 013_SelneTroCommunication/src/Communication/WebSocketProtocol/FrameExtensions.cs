/*
 * Extension helpers that read the sections of a raw WebSocket frame into a Frame, called in order
 * by Frame's byte-array constructor. Multi-byte values are read in network byte order. Each
 * extractor returns the bytes it consumed so the caller can advance its offset.
 */
using System;

namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    public static class FrameExtensions
    {
        /// <summary>
        /// Parse header portion except the first 16-bit. Changes frame parameter object and return payload length.
        /// </summary>
        public static long ParseFixedHeaderPart(this Frame frame, Byte[] frameBytes)
        {
            // Needs at least the two fixed header bytes.
            if (frameBytes == null || frameBytes.Length < 2)
            {
                throw new ArgumentException("Must be an array of size at least 2", "frameBytes");
            }

            // the second byte is the payload length. If the mask bit is 1, then we need to subtract it first.
            frame.Fin = (frameBytes[0] & 0x80) != 0;
            frame.Rsv1 = (frameBytes[0] & 0x40) != 0;
            frame.Rsv2 = (frameBytes[0] & 0x20) != 0;
            frame.Rsv3 = (frameBytes[0] & 0x10) != 0;
            // The opcode is the low four bits of the first byte.
            frame.Opcode = (WebSocketOpcode)(frameBytes[0] & 0x0F);
            frame.Mask = (frameBytes[1] & 0x80) != 0;
            // Starts from the whole second byte and clears the mask bit when it is set. For
            // example 0x85 gives Mask true and length 5.
            var payloadLength = (long)frameBytes[1];
            if (frame.Mask)
            {
                payloadLength &= 0x7F;
            }

            return payloadLength;
        }

        /// <summary>
        /// Reads the 16-bit length that follows a 126 marker. The offset is 2 when called from
        /// Frame.
        /// </summary>
        public static Int64 Parse16BitHeaderLength(this Byte[] frameBytes, int offset)
        {
            if (frameBytes == null || frameBytes.Length < 2)
            {
                throw new ArgumentException("Must be an array of size at least 2", "frameBytes");
            }

            var bytes = new Byte[2];
            Array.Copy(frameBytes, offset, bytes, 0, 2);
            if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
            return (Int64)BitConverter.ToUInt16(bytes, 0);
        }

        /// <summary>
        /// Reads the 64-bit length that follows a 127 marker.
        /// </summary>
        public static Int64 Parse64BitHeaderLength(this Byte[] frameBytes, int offset)
        {
            if (frameBytes == null || frameBytes.Length < 8)
            {
                throw new ArgumentException("Must be an array of size at least 8", "frameBytes");
            }

            var bytes = new Byte[8];
            Array.Copy(frameBytes, offset, bytes, 0, 8);
            if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
            // Read as a signed Int64; the protocol requires the top bit to be clear, so valid
            // lengths come out non-negative.
            return BitConverter.ToInt64(bytes, 0);
        }

        /// <summary>
        /// Copies the 4-byte key at offset when the mask bit is set and returns 4; an unmasked
        /// frame returns 0 and keeps its key.
        /// </summary>
        public static int ExtractMaskingKey(this Frame frame, Byte[] frameBytes, int offset)
        {
            if (frame.Mask)
            {
                if (frameBytes == null || frameBytes.Length - offset < 4)
                {
                    throw new ArgumentException("Must be an array of size at least 4 + offset", "frameBytes");
                }

                frame.MaskingKey = new Byte[4];
                Array.Copy(frameBytes, offset, frame.MaskingKey, 0, frame.MaskingKey.Length);
                return 4;
            }
            return 0;
        }

        /// <summary>
        /// Returns 0 for non-close frames and for close frames with fewer than 2 bytes left, in
        /// which case CloseCode is left unchanged.
        /// </summary>
        public static int ExtractCloseCode(this Frame frame, Byte[] frameBytes, int offset)
        {
            if (!frame.IsCloseFrame)
            {
                return 0;
            }

            if (frameBytes == null)
            {
                throw new ArgumentException("Must be an array of size at least 2 + offset", "frameBytes");
            }

            if (frameBytes.Length - offset < 2)
            {
                return 0;
            }

            var bytes = new Byte[2];
            Array.Copy(frameBytes, offset, bytes, 0, 2);
            if (BitConverter.IsLittleEndian) Array.Reverse(bytes);
            // The code is read as raw bytes and not unmasked here.
            frame.CloseCode = (WebSocketCloseCode)BitConverter.ToUInt16(bytes, 0);
            return 2;
        }

        public static void ExtractPayload(this Frame frame, Byte[] frameBytes, int offset, Int64 count)
        {
            if (frameBytes == null || frameBytes.Length < (count + offset))
            {
                throw new ArgumentException("Must be an array of size at least given count + offset", "frameBytes");
            }

            // Allocates a new array of exactly count bytes, replacing any existing Payload.
            frame.Payload = new Byte[count];
            Array.Copy(frameBytes, offset, frame.Payload, 0, count);
        }
    }
}
