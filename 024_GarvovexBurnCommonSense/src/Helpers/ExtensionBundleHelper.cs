/*
 * Reads integer flags under the Sense registry key to tell whether the Dashboard or Visualization
 * bundle is installed; a missing value defaults to 0.
 */
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public static class ExtensionBundleHelper
    {
        public static bool IsDashboardBundleInstalled(ISystemDependencyManager systemDependencyManager)
        {
            int dashBoardBundle = systemDependencyManager.GetRegistryKey<int>("HKEY_LOCAL_MACHINE\\Software\\Garvovex\\Sense", "Dashboard-bundle", 0);

            // Only exactly 1 counts as installed, so 0, 2 or a missing value all give false.
            return dashBoardBundle == 1;
        }

        public static bool IsVisualizationBundleInstalled(ISystemDependencyManager systemDependencyManager)
        {
            int visualizationBundle = systemDependencyManager.GetRegistryKey<int>("HKEY_LOCAL_MACHINE\\Software\\Garvovex\\Sense", "Visualization-bundle", 0);
            
            return visualizationBundle == 1;
        }
    }
}
