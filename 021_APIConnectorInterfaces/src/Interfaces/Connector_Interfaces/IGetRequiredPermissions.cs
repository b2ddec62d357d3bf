/*
 * IGetRequiredPermissions returns an IRequiredPermissions, which lists the needed APIEndPoint
 * entries.
 */
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IGetRequiredPermissions
    {
        IRequiredPermissions GetRequiredPermissions();
    }

    public interface IRequiredPermissions
    {
        IList<APIEndPoint> GetAPIEndPoints();
    }
}
