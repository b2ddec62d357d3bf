namespace Garvovex.Burn.Common.Sense.Entities
{
    /// <summary>
    /// Compared against SenseServiceStatus.ServiceState.
    /// </summary>
    public class SenseServiceStatusConstants
    {
        // This is actually a magic number reference to the [ServiceState] value in a [ServiceStatus] resource in the RESTful API.
        public const int RUNNING_SERVICE_STATE = 2;
    }
}
