/*
 * Maps a Windows service name to its startup value; followed by MsiServiceEnumToStringEnumMapper,
 * it takes a service name to a display name.
 */
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Mappers
{
    public static class MsiServiceNameToMsiServiceEnumMapper
    {
        public static MsiServiceStartupEnum Map(string serviceName)
        {
            // The string switch matches exactly and is case-sensitive. A name that differs only in
            // case, an unknown name, or null returns None instead of throwing.
            switch (serviceName)
            {
                case "SelneTroProxyService":
                    return MsiServiceStartupEnum.ProxyServiceStart;
                case "SelneTroServiceDispatcher":
                    return MsiServiceStartupEnum.ServiceDispatcherStart;
                case "SelneTroSchedulerService":
                    return MsiServiceStartupEnum.SchedulerServiceStart;
                case "SelneTroRepositoryService":
                    return MsiServiceStartupEnum.RepositoryServiceStart;
                case "SelneTroRepositoryDatabase":
                    return MsiServiceStartupEnum.RepositoryDatabaseServiceStart;
                case "SelneTroEngineService":
                    return MsiServiceStartupEnum.EngineServiceStart;
                case "SelneTroPrintingService":
                    return MsiServiceStartupEnum.PrintingServiceStart;
                default:
                    return MsiServiceStartupEnum.None;
            }
        }
    }
}
