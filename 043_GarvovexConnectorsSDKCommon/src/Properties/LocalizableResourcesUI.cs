namespace Garvovex.Connectors.SDK.Common.Properties
{
    /// <summary>The SDK's user-facing texts, from LocalizableResourcesUI.resx.</summary>
    public class LocalizableResourcesUI
    {
        /// <summary>
        /// The base name must match the embedded resource's namespace-qualified name. GetString
        /// uses the current UI culture, falls back to the neutral texts, and gives null for a
        /// missing key.
        /// </summary>
        private static readonly global::System.Resources.ResourceManager resourceManager =
            new global::System.Resources.ResourceManager("Garvovex.Connectors.SDK.Common.Properties.LocalizableResourcesUI", typeof(LocalizableResourcesUI).Assembly);

        /// <summary>The maker's name, as folder names use it.</summary>
        public static string Garvovex
        {
            get { return resourceManager.GetString("Garvovex"); }
        }

        public static string ConnectionTestSuccessMessage
        {
            get { return resourceManager.GetString("ConnectionTestSuccessMessage"); }
        }
    }
}
