/*
 * Creates a data client configured with the given generic credential.
 */
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IDataClientFactory
    {
        IDataClient CreateDataClient(GenericCredential credential);
    }
}
