/*
 * HTTP client contract with a synchronous method and a Task-returning method for each of GET,
 * POST, DELETE and PUT. Every method takes an endpoint, plus headers, parameters and an
 * X509Certificate2 that may be omitted or null.
 */
using System.Collections.Specialized;
using System.Net.Http;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IRestClient
    {
        /// <summary>
        /// The raw forms return the HttpResponseMessage itself, leaving status checks and content
        /// reading to the caller.
        /// </summary>
        HttpResponseMessage             GetRest(string endpoint, NameValueCollection headers = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);
        Task<HttpResponseMessage>       GetRestAsync(string endpoint, NameValueCollection headers = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);

        /// <summary>
        /// The generic GET overloads return a T instead of the response; how the body becomes T is
        /// up to the implementation.
        /// </summary>
        T                               GetRest<T>(string endpoint, NameValueCollection headers = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);
        Task<T>                         GetRestAsync<T>(string endpoint, NameValueCollection headers = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);

        /// <summary>
        /// POST and PUT require content as their second argument, ahead of headers.
        /// </summary>
        HttpResponseMessage             PostRest(string endpoint, HttpContent content, NameValueCollection headers = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);
        Task<HttpResponseMessage>       PostRestAsync(string endpoint, HttpContent content, NameValueCollection headers = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);

        /// <summary>
        /// Unlike every other method, synchronous DeleteRest gives headers no default, so callers
        /// must pass it, possibly as null; its content is optional.
        /// </summary>
        HttpResponseMessage             DeleteRest(string endpoint, NameValueCollection headers, HttpContent content = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);
        /// <summary>
        /// The async form makes headers optional, so the two DELETE overloads take different
        /// required arguments.
        /// </summary>
        Task<HttpResponseMessage>       DeleteRestAsync(string endpoint, NameValueCollection headers = null, HttpContent content = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);
        
        HttpResponseMessage             PutRest(string endpoint, HttpContent content, NameValueCollection headers = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);
        Task<HttpResponseMessage>       PutRestAsync(string endpoint, HttpContent content, NameValueCollection headers = null, NameValueCollection parameters = null, X509Certificate2 certificate = null);
    }
}
