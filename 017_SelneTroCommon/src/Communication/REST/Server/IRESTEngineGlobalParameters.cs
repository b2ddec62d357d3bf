/*
 * Extends the server global parameters with two settable switches, for API log context and DoS
 * protection.
 */
using SelneTro.Common.Communication.Server;

namespace SelneTro.Common.Communication.REST.Server
{
    public interface IRESTEngineGlobalParameters : IServerGlobalParameters
    {
        bool EnableApiLogContext { get; set; }
        bool EnableDosProtector { get; set; }
    }
}
