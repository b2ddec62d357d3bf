/*
 * Copies desktop command-line arguments onto the MSI properties object. Directory strings override
 * the current value only when they are non-empty. The shortcut flag is parsed from a small set of
 * true words. Both bundle flags are always recomputed from the bundle argument, so an empty
 * argument sets them to false rather than keeping their earlier values.
 */
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Config;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Burn.Flow.Sense.Desktop
{
    public class DesktopCommandLineToMsiPropertyMapper
    {
        /// <summary>
        /// The properties object is changed in place; Installdir, Storagedir and DesktopShortcuts
        /// act as defaults, but the two bundle flags do not.
        /// </summary>
        public void RetrieveCommandLine(DesktopCommandLineArguments arguments, DesktopMsiProperties properties)
        {
            properties.Installdir = GetCommandLineValueOrDefault(arguments.InstallDir, properties.Installdir);
            properties.Storagedir = GetCommandLineValueOrDefault(arguments.StoragePath, properties.Storagedir);
            properties.DesktopShortcuts = CheckCommandLineOrDefault(arguments.CreateDesktopShortcuts, properties.DesktopShortcuts);
            properties.InstallDashboardBundle = GetDashboardBundle(arguments);
            properties.InstallVisualizationBundle = GetVisualizationBundle(arguments);
        }

        private bool GetDashboardBundle(DesktopCommandLineArguments arguments)
        {
            if (!string.IsNullOrEmpty(arguments.BundleInstall))
            {
                // The condition reduces to "contains dashboard, dash or da", and because "da" is
                // inside the other two, any value containing "da" selects the bundle. Contains is
                // case-sensitive, so "dashboard,visualization" matches but "Dashboard" does not.
                if (!(!arguments.BundleInstall.Contains("dashboard") && !arguments.BundleInstall.Contains("dash")) ||
                     arguments.BundleInstall.Contains("da"))
                {
                    return true;
                }
            }
            return false;
        }

        private bool GetVisualizationBundle(DesktopCommandLineArguments arguments)
        {
            if (!string.IsNullOrEmpty(arguments.BundleInstall))
            {
                // As with the dashboard test, this reduces to "contains vi", which also covers
                // "visual" and "visualization"; "dashboard" alone returns false here.
                if (!(!arguments.BundleInstall.Contains("visualization") && !arguments.BundleInstall.Contains("visual")) ||
                     arguments.BundleInstall.Contains("vi"))
                {
                    return true;
                }
            }
            return false;
        }


        private static string GetCommandLineValueOrDefault(string commandLineValue, string defaultValue)
        {
            return string.IsNullOrEmpty(commandLineValue) ? defaultValue : commandLineValue;
        }

        /// <summary>
        /// An empty value keeps the default, but any other value that is not a true word gives
        /// false. For example, "YES" or "1" gives true, while "0", "no" or "on" gives false.
        /// </summary>
        private static bool CheckCommandLineOrDefault(string commandLineValue, bool defaultValue)
        {
            if (string.IsNullOrEmpty(commandLineValue))
                return defaultValue;

            var trueValues = new List<string>() { "1", "true", "yes" };
            return trueValues.Any(x => x.Equals(commandLineValue, System.StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
