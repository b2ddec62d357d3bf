/*
 * Stream over a remote connection where every read, write and transfer reports completion or an
 * exception through callbacks instead of returning a result. HttpHeaders.WriteToStream uses Write,
 * and RemoteUri for the Host header.
 */
namespace SelneTro.Communication.Communication
{
    using System;
    using System.Net;

    public interface IAsyncStream
    {
        int ReadTimeout { get; set; }

        Uri RemoteUri { get; }

        bool Closed { get; }

        EndPoint LocalEndPoint { get; }

        EndPoint RemoteEndPoint { get; }

        void Write(byte[] buffer, int offset, int length, Action onComplete, Action<Exception> onError);

        void Read(int count, Action<byte[]> onComplete, Action<Exception> onError);

        void ReadAll(byte[] buffer, int offset, int count, Action onComplete, Action<Exception> onError);

        void Close();

        void Flush();

        void TransferTo(IAsyncStream destination, long count, Action onComplete, Action<Exception> onError, Action<long> onProgress = null);

        void ReadWhile(Func<byte, bool> predicate, Action onComplete, Action<Exception> onError);
    }
}
