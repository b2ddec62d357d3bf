using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>
    /// Refers to a URL which is required for a connector to work
    /// </summary>
    public class APIEndPoint
    {
        /// <summary>
        /// URL being requested.
        /// </summary>
        public readonly string Url;

        /// <summary>
        /// The url is stored as given, with no validation or normalisation.
        /// </summary>
        public APIEndPoint(string url)
        {
            this.Url = url;
        }

    }




    /// <summary>
    /// Optional helper class
    /// </summary>
    public class SimpleRequiredPermissionsList : IRequiredPermissions
    {
        readonly List<APIEndPoint> _endpoints = new List<APIEndPoint>();

        public SimpleRequiredPermissionsList(params string[] urls)
        {
            foreach (var url in urls)
            {
                _endpoints.Add(new APIEndPoint(url));
            }
        }

        IList<APIEndPoint> IRequiredPermissions.GetAPIEndPoints()
        {
            return _endpoints;
        }

        // Adds each url that is not already in the list.
        public SimpleRequiredPermissionsList AddIfNotPresent(params string[] urls)
        {
            foreach (var url in urls)
            {
                if (!_endpoints.Exists(a => a.Url == url))
                {
                    _endpoints.Add(new APIEndPoint(url));
                }
            }

            return this;
        }
    }

}
