/*
 * Contract to scan for logs and to start and stop a log listener.
 */
namespace SelneTro.Common.Logging
{
    public interface ILogEntityManager
    {
        void ScanForLogs();
        void StartLogListener();
        void StopLogListener();
    }
}
