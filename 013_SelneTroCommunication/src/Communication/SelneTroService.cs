/*
 * Names the services; EngineConnectivity keys its per-service state by these values.
 */
namespace SelneTro.Communication.Communication
{
    public enum SelneTroService
    {
        Repository,
        Proxy,
        Scheduler,
        Engine,
        Printing
    }
}
