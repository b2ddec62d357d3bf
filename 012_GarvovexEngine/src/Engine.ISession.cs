/*
 * Extends the JSON-RPC session contract with a read-only app identifier.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace Garvovex.Engine  
{
    public interface ISession : SelneTro.JsonRpc.ISession
    {
        IAppIdentifier AppIdentifier { get; }
    }
}
