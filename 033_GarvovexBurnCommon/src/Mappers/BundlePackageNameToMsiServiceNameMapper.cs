/*
 * Translates a bundle package name into the name of the Windows service that package installs, for
 * the eight packages that carry one. Matching is exact and case-sensitive. Any other name,
 * including null, falls to the default case and throws ArgumentException, so callers must pass
 * only packages known to include a service.
 */
using System;

namespace Garvovex.Burn.Common.Mappers
{
    public static class BundlePackageNameToMsiServiceNameMapper
    {
        public static string Map(string bundleName)
        {
            switch (bundleName)
            {
                case "Engine":
                    return "SelneTroEngineService";
                case "Proxy":
                    return "SelneTroProxyService";
                case "ServiceDispatcher":
                    return "SelneTroServiceDispatcher";
                case "Repository":
                    return "SelneTroRepositoryService";
                case "PostgreSQL":
                    return "SelneTroRepositoryDatabase";
                case "Scheduler":
                    return "SelneTroSchedulerService";
                case "Printing":
                    return "SelneTroPrintingService";
                case "Logging":
                    return "GarvovexLoggingService";
                default:
                    throw new ArgumentException(string.Format("The package {0} does not include a service.", bundleName));
            }
        }
    }
}
