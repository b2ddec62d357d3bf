/*
 * Request header set with verb, path and version for the first line, plus a cookie view.
 */
namespace SelneTro.Communication.Communication.Header
{
    using Communication;

    public interface IHttpRequestHeaders : IHttpHeaders, IHeaderContainer
    {
        string Verb { get; set; }

        string Path { get; set; }

        string Version { get; set; }

        IHttpRequestCookies Cookies { get; }
    }
}
