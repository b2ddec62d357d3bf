using System;
using System.Collections.Generic;
using System.Linq;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// This class is to be used by Connector Dev for assistance in building both REST and Soap URLs.
    /// 
    /// There are no plans to build specific SOAP or REST API query classes as it'd simply require this class to be a pass through of most methods.
    /// As such if desired Connector Dev can decorate this class with SOAP specific features.
    /// </summary>
    public class APIQuery
    {
        /// <summary>
        /// Builds a request address from a fixed base and query parameters whose values are
        /// URL-encoded on output.
        /// </summary>
        public readonly string Base;
        readonly IDictionary<string, string> _params = new Dictionary<string, string>();

        public APIQuery(string baseUrlWithoutQueryParams)
        {
           // The Uri constructor throws on a relative or malformed address, so bad bases are
           // rejected here.
           new Uri(baseUrlWithoutQueryParams); //ensures connection strings starts with URL, testing for exception thrown
            Base = baseUrlWithoutQueryParams;
        }

        public APIQuery RemoveParam(string name)
        {
            if (_params.ContainsKey(name))
            {
                _params.Remove(name);
            }

            return this;
        }

        public string GetParam(string name)
        {
            return _params.ContainsKey(name) ? _params[name] : null;
        }

        /// <summary>
        /// Sets a parameter correctly encoding the value,
        /// this is to reduce boilerplate code in REST APIs where URLs may have many parameters.
        /// 
        /// This class and other classes like it can be used by Connector Dev to simply their connector implementations
        /// </summary>
        /// <param name="name">The Querystring parameter name</param>
        /// <param name="unencodedValue">The value of the querystring to pass unencoded, this is a parameter to be more explicit than hiding it inside the method</param>
        /// <returns></returns>
        public APIQuery SetQueryParam(string name, string unencodedValue)
        {
           // Setting an existing name overwrites its value rather than adding a second parameter.
           _params[name] = unencodedValue;
           return this;
        }

        public string GetUrl()
        {
            if (_params.Count == 0)
            {
                return Base;
            }

            // Only values are encoded, so names must already be valid in a query string.
            var paramStr = string.Join("&", _params.Select(a => a.Key + "=" + Helpers.Web.UrlEncode(a.Value)));
            return Base + "?" + paramStr;
        }
    }
}
