/*
 * Exposes the HttpWebRequest and HttpWebResponse of a synchronous client, so RestResponse can copy
 * method, URI, headers and status from them.
 */
using System.Net;

namespace SelneTro.Common.Communication.REST.Client
{
    public interface IWebClient
    {
        HttpWebRequest Request { get; }
        HttpWebResponse Response { get; }
    }
}
