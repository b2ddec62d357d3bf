/*
 * Lists the request kinds a proxy can handle; Unknown is zero, so it is the default value.
 */
namespace SelneTro.Common.Communication.Proxy
{
    public enum ProxyRequestType
    {
        Unknown,
        Http,
        WebSockets,
        ApiCall,
        Redirect,
        Cors
    }
}
