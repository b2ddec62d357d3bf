/*
 * A disposable response that exposes its content as a Stream.
 */
using System;

namespace APIConnectorInterfaces.RawResponse
{
    public interface IRawResponse : IDisposable
    {
        System.IO.Stream GetStream();
    }
}
