/*
 * Contract for a REST engine: read its configuration, activate it with optional tuning flags,
 * deactivate it, and check Running.
 */
namespace SelneTro.Common.Communication.REST.Server
{
    public interface IRESTEngine
    {
        RESTEngineConfiguration Configuration { get; }
        void Activate(int workerThreadsMultiplier = 1, bool usePerformanceCounters = false,
            bool useResponseDuplication = false);

        void Deactivate();
        bool Running { get; }
    }
}
