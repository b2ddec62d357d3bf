/*
 * Header set shared by requests and responses: typed views of common headers, the Set-Cookie list,
 * removal, and writing to an IAsyncStream through completion and error callbacks. Age, Date and
 * Expires have getters only because HttpHeaders derives them from raw values set through the
 * indexer.
 */
namespace SelneTro.Communication.Communication.Header
{
    using System;
    using System.Collections.Specialized;
    using Communication;

    public interface IHttpHeaders : IHeaderContainer
    {
        CacheControlHeader CacheControl { get; set; }

        TimeSpan? Age { get; }

        DateTime? Date { get; }

        DateTime? Expires { get; }

        ForwardedHeader Forwarded { get; set; }

        string FirstLine { get; }

        string[] SetCookie { get; }

        bool Remove(string key);

        void AddSetCookie(string value);

        NameValueCollection GetNameValueCollection();

        void WriteToStream(bool skipCacheValidatorHeaders, IAsyncStream stream, Action onComplete, Action<Exception> onError, bool modifyHostHeader = true);

        bool ContainsKeyWithValue(string key, string value);
    }
}
