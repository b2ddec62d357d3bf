using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using SelneTro.Net.Dns.DnsRecord;

namespace SelneTro.Net.Dns
{
    /// <summary>
    /// A DNS message in the wire format of RFC 1035: builds queries and reads responses.
    /// </summary>
    public class DnsMessage : IDnsMessage
    {
        private DnsMessage(ushort id, int returnCode, IList<IDnsRecord> answerRecords)
        {
            Id = id;
            ReturnCode = returnCode;
            AnswerRecords = answerRecords;
        }

        public ushort Id { get; }

        /// <summary>
        /// RCODE of the header: 0 no error, 3 name does not exist.
        /// </summary>
        public int ReturnCode { get; }

        public IList<IDnsRecord> AnswerRecords { get; }

        /// <summary>
        /// A standard query with recursion desired, for one name of class IN.
        /// </summary>
        public static byte[] CreateQuery(ushort id, string name, RecordType recordType)
        {
            var stream = new MemoryStream();
            WriteUInt16(stream, id);
            // 0x0100 sets only the recursion-desired bit: a standard query (opcode 0) that asks
            // the server to resolve recursively.
            WriteUInt16(stream, 0x0100);
            // One question; the answer, authority and additional counts are all zero.
            WriteUInt16(stream, 1);
            WriteUInt16(stream, 0);
            WriteUInt16(stream, 0);
            WriteUInt16(stream, 0);
            // The trailing dot is cut so a fully qualified name yields no empty label, which would
            // end the name early. Each label goes out as its length byte and then its ASCII bytes.
            foreach (var label in name.TrimEnd('.').Split('.'))
            {
                var bytes = Encoding.ASCII.GetBytes(label);
                stream.WriteByte((byte)bytes.Length);
                stream.Write(bytes, 0, bytes.Length);
            }
            // A zero length byte ends the name.
            stream.WriteByte(0);
            WriteUInt16(stream, (ushort)recordType);
            // QCLASS 1 is IN.
            WriteUInt16(stream, 1);
            return stream.ToArray();
        }

        public static DnsMessage Parse(byte[] data)
        {
            var id = ReadUInt16(data, 0);
            // RCODE is the low four bits of the fourth header byte.
            var returnCode = data[3] & 0x0F;
            var questionCount = ReadUInt16(data, 4);
            var answerCount = ReadUInt16(data, 6);
            var offset = 12;
            for (var i = 0; i < questionCount; i++)
            {
                ReadName(data, ref offset);
                // Skips QTYPE and QCLASS of each question.
                offset += 4;
            }

            var answers = new List<IDnsRecord>();
            for (var i = 0; i < answerCount; i++)
            {
                var name = ReadName(data, ref offset);
                var type = (RecordType)ReadUInt16(data, offset);
                // The 32-bit TTL is read as two halves; for example, 0x0000 and 0x0E10 give 3600.
                var timeToLive = (int)((uint)ReadUInt16(data, offset + 4) << 16 | ReadUInt16(data, offset + 6));
                var length = ReadUInt16(data, offset + 8);
                // 10 bytes are TYPE 2, CLASS 2, TTL 4 and RDLENGTH 2. The class is never read.
                offset += 10;
                // Reading the PTR name moves dataOffset, not offset, so the next record still
                // starts RDLENGTH bytes on.
                var dataOffset = offset;
                switch (type)
                {
                    case RecordType.A:
                    case RecordType.Aaaa:
                        // length is 4 for A and 16 for AAAA.
                        var address = new byte[length];
                        Array.Copy(data, offset, address, 0, length);
                        answers.Add(new AddressRecord(name, type, timeToLive, new IPAddress(address)));
                        break;
                    case RecordType.Ptr:
                        answers.Add(new DomainNameRecord(name, type, timeToLive, ReadName(data, ref dataOffset)));
                        break;
                    default:
                        answers.Add(new OtherRecord(name, type, timeToLive));
                        break;
                }
                offset += length;
            }

            return new DnsMessage(id, returnCode, answers);
        }

        /// <summary>
        /// Reads a name of labels, following compression pointers; offset ends after the name as
        /// written at its place.
        /// </summary>
        private static string ReadName(byte[] data, ref int offset)
        {
            var labels = new List<string>();
            var position = offset;
            var jumped = false;
            // Every step counts, label or pointer. A pointer loop therefore ends in the exception
            // below instead of running forever.
            for (var jumps = 0; jumps < 64; jumps++)
            {
                int length = data[position];
                if ((length & 0xC0) == 0xC0)
                {
                    if (!jumped)
                    {
                        // Only the first pointer fixes where the caller goes on: two bytes past
                        // that pointer.
                        offset = position + 2;
                        jumped = true;
                    }
                    // The target is the low 14 bits of the two pointer bytes; for example, 0xC0
                    // 0x0C points at offset 12.
                    position = (length & 0x3F) << 8 | data[position + 1];
                    continue;
                }

                if (length == 0)
                {
                    if (!jumped)
                    {
                        offset = position + 1;
                    }
                    return string.Join(".", labels);
                }

                labels.Add(Encoding.ASCII.GetString(data, position + 1, length));
                position += length + 1;
            }

            throw new InvalidDataException("DNS name has too many compression pointers.");
        }

        private static ushort ReadUInt16(byte[] data, int offset)
        {
            return (ushort)(data[offset] << 8 | data[offset + 1]);
        }

        private static void WriteUInt16(Stream stream, ushort value)
        {
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
    }
}
