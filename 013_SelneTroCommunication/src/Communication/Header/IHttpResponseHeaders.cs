/*
 * Response header set exposing status line parts read-only, plus a copy method.
 */
namespace SelneTro.Communication.Communication.Header
{
    public interface IHttpResponseHeaders : IHttpHeaders, IHeaderContainer
    {
        string Version { get; }

        string Code { get; }

        string Reason { get; }

        IHttpResponseHeaders GetCopy();
    }
}
