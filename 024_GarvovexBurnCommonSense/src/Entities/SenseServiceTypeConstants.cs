namespace Garvovex.Burn.Common.Sense.Entities
{
    /// <summary>
    /// Used in the service status filter query.
    /// </summary>
    public class SenseServiceTypeConstants
    {
        // This is actually a magic number reference to the [ServiceType] value in a [ServiceStatus] resource in the RESTful API.
        public const int PROXY_SERVICE_TYPE = 1;
    }
}
