using System;
using System.IO;
using System.IO.Pipes;
using System.Text;

namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>
    /// Framing on the command pipe: each message is a 4-byte little-endian length, then that many
    /// bytes of UTF-8 XML ending in a zero byte.
    /// </summary>
    public static class QvxPipe
    {
        private const string PipePrefix = @"\\.\pipe\";

        /// <summary>Strips the Windows pipe prefix, so @"\\.\pipe\abc" gives "abc".</summary>
        public static string TidyName(string pipeName)
        {
            if (pipeName == null) return null;
            return pipeName.StartsWith(PipePrefix, StringComparison.OrdinalIgnoreCase) ? pipeName.Substring(PipePrefix.Length) : pipeName;
        }

        public static void WriteMessage(Stream stream, string xml)
        {
            var text = Encoding.UTF8.GetBytes(xml);
            var data = new byte[text.Length + 1];
            Buffer.BlockCopy(text, 0, data, 0, text.Length);
            stream.Write(BitConverter.GetBytes(data.Length), 0, 4);
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }

        /// <summary>Returns null when the other side closed the pipe.</summary>
        public static string ReadMessage(Stream stream)
        {
            var lengthBytes = ReadExactly(stream, 4);
            if (lengthBytes == null) return null;
            var data = ReadExactly(stream, BitConverter.ToInt32(lengthBytes, 0));
            if (data == null) throw new EndOfStreamException("The pipe closed inside a message.");
            return Encoding.UTF8.GetString(data).TrimEnd('\0');
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) return null;
                read += n;
            }
            return buffer;
        }
    }

    /// <summary>
    /// Serves one engine connection: connects to the command pipe the engine named, answers each
    /// request with the handler's reply, and stops on QvxTerminate or when the engine closes the pipe.
    /// </summary>
    public class QvxServer
    {
        private readonly Func<QvxRequest, QvxReply> handler;

        public QvxServer(Func<QvxRequest, QvxReply> handler)
        {
            this.handler = handler;
        }

        public int ConnectTimeoutMs { get; set; } = 30000;

        public void Run(string pipeName)
        {
            using (var pipe = new NamedPipeClientStream(".", QvxPipe.TidyName(pipeName), PipeDirection.InOut))
            {
                pipe.Connect(ConnectTimeoutMs);
                QvxLog.Log(QvxLogFacility.Application, QvxLogSeverity.Debug, "Connected to command pipe " + pipeName);
                while (true)
                {
                    var message = QvxPipe.ReadMessage(pipe);
                    if (message == null) break;

                    QvxRequest request = null;
                    QvxReply reply;
                    try
                    {
                        request = QvxRequest.CreateQvxRequestFromXmlString(message);
                        reply = Handle(request);
                    }
                    catch (Exception e)
                    {
                        reply = new QvxReply(QvxResult.QVX_UNKNOWN_ERROR, null, e.Message);
                    }
                    QvxPipe.WriteMessage(pipe, reply.ToXmlString());

                    if ((request != null && request.Command == QvxCommand.QvxTerminate) || reply.Terminate) break;
                }
            }
        }

        /// <summary>
        /// A QvxPleaseSendReplyException becomes a reply with its own result; any other exception
        /// an unknown error carrying the innermost message.
        /// </summary>
        public QvxReply Handle(QvxRequest request)
        {
            try
            {
                return handler(request) ?? new QvxReply();
            }
            catch (QvxPleaseSendReplyException e)
            {
                return new QvxReply(e.Result, null, e.Message);
            }
            catch (Exception e)
            {
                QvxLog.Log(QvxLogFacility.Application, QvxLogSeverity.Error, "Command " + request.Command + " failed: " + e);
                return new QvxReply(QvxResult.QVX_UNKNOWN_ERROR, null, e.GetBaseException().Message);
            }
        }
    }
}
