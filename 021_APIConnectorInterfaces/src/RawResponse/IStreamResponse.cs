/*
 * Adds reading the stream from a given byte offset.
 */
namespace APIConnectorInterfaces.RawResponse
{
    public interface IStreamResponse : IRawResponse
    {
        System.IO.Stream GetStreamRange(long fromBytes);
    }
}
