/*
 * Service kinds with explicit values 0 to 12, which stay fixed if members are reordered or the
 * values are stored as integers.
 */
namespace SelneTro.Common.Communication
{
    public enum ServiceType
    {
        Repository = 0,
        SchedulerMaster = 1,
        SchedulerSlave = 2,
        Engine = 3,
        EngineSDK = 4,
        Proxy = 5,
        RepositorySetup = 6,
        RepositoryConfiguration = 7,
        RepositoryStatus = 8,
        AppMigration = 9,
        Printing = 10,
        Broker = 11,
        License = 12,
    }
}
