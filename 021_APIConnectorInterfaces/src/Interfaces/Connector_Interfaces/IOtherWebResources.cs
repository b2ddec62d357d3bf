/*
 * Lets a connector supply a sequence of UsefulLink web resources.
 */
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IOtherWebResources
    {
        IEnumerable<UsefulLink> GetResources();
    }
}
