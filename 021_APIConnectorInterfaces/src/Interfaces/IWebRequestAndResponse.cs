/*
 * Wraps an HTTP exchange. The response side takes strings, bytes, headers, content type and status
 * code, and can be flushed and closed. The request side exposes the query, URL, agent and host
 * address.
 */
namespace APIConnectorInterfaces.Interfaces
{
    public interface IWebRequestAndResponse
    {
        void WriteString(string data);
        void WriteData(byte[] data);

        System.IO.Stream GetResponseStream { get; }

        void FlushAndCloseOutputStream();

        void AddCustomResponseHeader(string name, string val);

        string ContentType { get; set; }

        int StatusCode { get; set; }

        string Query { get; }

        string UserHostAddress { get; }

        string Url { get; }
        string UserAgent { get; }

        int WriteCount { get; }
    }


}
