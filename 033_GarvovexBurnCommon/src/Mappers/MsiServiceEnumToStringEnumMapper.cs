/*
 * Turns a service startup value into localized display text, using a fixed resource key for each
 * value and the resource handler passed in.
 */
using System;
using System.Windows.Controls;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Mappers
{
    public static class MsiServiceEnumToStringEnumMapper
    {
        public static string Map(MsiServiceStartupEnum msiServiceEnum, IResourceHandler resourceHandler)
        {
            // Each of the seven service values has its own key. Any other value, including the
            // None returned by MsiServiceNameToMsiServiceEnumMapper for unknown names, throws
            // ArgumentException, so None has to be filtered out before this is called.
            switch (msiServiceEnum)
            {
                case MsiServiceStartupEnum.EngineServiceStart:
                    return resourceHandler.GetStringResource("SERVICENAME_ENGINE");
                case MsiServiceStartupEnum.ProxyServiceStart:
                    return resourceHandler.GetStringResource("SERVICENAME_PROXY");
                case MsiServiceStartupEnum.RepositoryDatabaseServiceStart:
                    return resourceHandler.GetStringResource("SERVICENAME_REPOSITORY_DATABASE");
                case MsiServiceStartupEnum.RepositoryServiceStart:
                    return resourceHandler.GetStringResource("SERVICENAME_REPOSITORY");
                case MsiServiceStartupEnum.SchedulerServiceStart:
                    return resourceHandler.GetStringResource("SERVICENAME_SCHEDULER");
                case MsiServiceStartupEnum.ServiceDispatcherStart:
                    return resourceHandler.GetStringResource("SERVICENAME_SERVICEDISPATCHER");
                case MsiServiceStartupEnum.PrintingServiceStart:
                    return resourceHandler.GetStringResource("SERVICENAME_PRINTING");
                default:
                    throw new ArgumentException("Unknown service");
            }
        }
    }
}
