/*
 * One value per service startup step after None. The values are implicit, so inserting a member
 * renumbers every member after it.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum MsiServiceStartupEnum
    {
        None,
        EngineServiceStart,
        ProxyServiceStart,
        RepositoryServiceStart,
        RepositoryDatabaseServiceStart,
        SchedulerServiceStart,
        ServiceDispatcherStart,
        PrintingServiceStart
    }
}
