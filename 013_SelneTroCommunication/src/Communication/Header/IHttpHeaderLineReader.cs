/*
 * Reads one header line with a timeout in milliseconds, reporting the line or an error through
 * callbacks.
 */
namespace SelneTro.Communication.Communication.Header
{
    using System;
    using Communication;

    public interface IHttpHeaderLineReader
    {
        void ReadLine(int timeOutMillis, int bytesRead, Action<string> onComplete, Action<Exception> onError);
    }
}
