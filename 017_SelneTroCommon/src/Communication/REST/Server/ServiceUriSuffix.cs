/*
 * Holds two constant URI suffix strings, one for service state and one for alive.
 */
namespace SelneTro.Common.Communication.REST.Server
{
    public static class ServiceUriSuffix
    {
        public const string SERVICE_STATE = "servicestate";
        public const string SERVICE_ALIVE = "alive";
    }
}
