using System.Collections.Generic;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    /// <summary>
    /// An IHttpHelper with OAuth built in.
    /// The token and token_secret will be inserted by the implementation.
    /// There are two methods, one for when params are supplied unencoded (eg ?a=b will encode the "=" as %3D),
    /// and the other for when they're already encoded.
    /// Supply the param that's not needed as null.
    /// </summary>
    public interface IOAuth1APIHelper
    {
        /// <param name="method">GET, POST etc.</param>
        /// <param name="urlWithoutQueryParams">URL without query params - eg for FatSecret this is https://platform.fatsecret.com/rest/server.api</param>
        /// <param name="unencodedUrlParams">The params that go in the URL.</param>
        /// <param name="enclosedEntityEgPost">If making a post, the entity to put in the body - ignored for other httpMethods.</param>
        /// <param name="contentType">If making a post, the content type of the enclosed entity - ignored for other httpMethods.</param>
        IHttpHelperBasicResponse MakeRequest(eHTTPMethod method, string urlWithoutQueryParams, string token, string tokenSecret, IDictionary<string, string> unencodedUrlParams, string enclosedEntityEgPost, string contentType, TrackingInfo trackingInfo);

        /// <param name="method">GET, POST etc.</param>
        /// <param name="urlWithQueryParams">Full request URL with encoded query params.</param>
        /// <param name="enclosedEntityEgPost">If making a post, the entity to put in the body - ignored for other httpMethods.</param>
        /// <param name="contentType">If making a post, the content type of the enclosed entity - ignored for other httpMethods.</param>
        IHttpHelperBasicResponse MakeRequest(eHTTPMethod method, string urlWithQueryParams, string token, string tokenSecret, string enclosedEntityEgPost, string contentType, TrackingInfo trackingInfo);
    }
}
