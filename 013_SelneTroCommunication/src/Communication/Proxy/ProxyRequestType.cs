/*
 * Classifies a proxy request by kind; Unknown is value 0, the default.
 */
namespace SelneTro.Communication.Communication.Proxy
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
