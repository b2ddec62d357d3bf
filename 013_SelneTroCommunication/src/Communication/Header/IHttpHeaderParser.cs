/*
 * Turns raw header text into name and value pairs; strictCrlf defaults to true.
 */
namespace SelneTro.Communication.Communication.Header
{
    using System.Collections.Specialized;

    public interface IHttpHeaderParser
    {
        NameValueCollection Parse(string headerString, bool strictCrlf = true);
    }
}
