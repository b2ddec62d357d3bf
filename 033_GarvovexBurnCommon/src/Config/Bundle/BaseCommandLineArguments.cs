/*
 * Holds values parsed from the setup command line, each tagged with a Command attribute naming its
 * switches and validators, and turns them into installer property maps and feature lists.
 * GetPropertiesToAdd is the main path: it copies the fail text, the install folder and a
 * normalised desktop-shortcut flag into a dictionary and skips empty values. Subclasses can
 * override the virtual getters to add more features or properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.Attributes;
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.Constants;

namespace Garvovex.Burn.Common.Config.Bundle
{
    public class BaseCommandLineArguments
    {
        /// <summary>
        /// Enables the ability to return a failure message through the setup UI
        /// </summary>
        
        [Command("fail", "", true)]
        public string Fail { get; set; }

        [Command(new string[] {"installdir", "i"}, "", true, null, false, Validators = new[] { "OnlyValidIfInstallOrUpgradeValidator", "NewInstallValidator" })]
        public string InstallDir { get; set; }

        [Command(new[] { "desktopshortcut", "desktopshortcuts" }, "", true, null, true, Validators = new[] { "IsValidBooleanValidator" })]
        public string CreateDesktopShortcuts { get; set; }

        /// <summary>
        /// Uses the same switch names as CreateDesktopShortcuts but is a bool with a different
        /// validator; GetPropertiesToAdd reads only the string property.
        /// </summary>
        [Command(new[] { "desktopshortcut", "desktopshortcuts" }, "", false, null, false, Validators = new[] { "SilentRequiredValidator" })]
        public bool DepricatedDesktopShortcuts { get; set; }

        [Command(new[] {"-removefeatures", "-removefeature", "-r" }, "", true, null, false, Validators = new[] { "SilentRequiredValidator", "OnlyValidIfModifyOrUpgradeValidator" })]
        public List<string> RemoveFeatures { get; set; }

        [Command(new[] { "addfeatures", "a", "-addlocal", "addfeature" }, "", true, null, false, Validators = new[] { "SilentRequiredValidator", "OnlyValidIfModifyOrInstallValidator" })]
        public List<string> AddFeatures { get; set; }

        [Command(new[] { "accepteula" }, "", true, null, true, Validators = new[] { "SilentRequiredValidator", "OnlyValidIfInstallOrUpgradeValidator", "NotUninstallValidator" })]
        public bool AcceptEula { get; set; }

        /// <summary>
        /// Both feature lists start empty, so the getters return an empty list rather than null
        /// when no switch fills them.
        /// </summary>
        public BaseCommandLineArguments()
        {
            RemoveFeatures = new List<string>();
            AddFeatures = new List<string>();
        }

        public virtual List<string> GetFeaturesToRemove()
        {
            return RemoveFeatures;
        }

        public virtual List<string> GetFeaturesToAdd()
        {
            return AddFeatures;
        }

        /// <summary>
        /// The base version returns a new empty map; a subclass that holds secret values can
        /// override it.
        /// </summary>
        public virtual Dictionary<string, System.Security.SecureString> GetSecurePropertiesToAdd()
        {
            return new Dictionary<string, System.Security.SecureString>();
        }

        public virtual Dictionary<string, string> GetPropertiesToAdd()
        {
            var properties = new Dictionary<string, string>();
            AddStringToDictionary(MsiPropertyConstants.FAIL_MSI_PROPERTY, Fail, properties);
            AddStringToDictionary(MsiPropertyConstants.INSTALLATION_DIR_MSI_PROPERTY, InstallDir, properties);
            // Only a trueish value sends "1"; anything else yields an empty string, which
            // AddStringToDictionary skips, so the property is left out. For example, "Yes" gives
            // "1", while "0" or null adds nothing.
            AddStringToDictionary(MsiPropertyConstants.DESKTOP_SHORTCUT_MSI_PROPERTY, GetBoolean(CreateDesktopShortcuts) ? "1" : string.Empty ,properties);

            return properties;
        }

        /// <summary>
        /// This function will check if the commandLine input is valid for trueish. 
        /// </summary>
        private static bool GetBoolean(string commandLineValue)
        {
            // Case-insensitive match against "1", "true" or "yes"; null or any other text returns
            // false, because Equals with a null argument is false.
            return new List<string> { "1", "true", "yes" }.Any(x => x.Equals(commandLineValue, StringComparison.InvariantCultureIgnoreCase));
        }

        protected void AddSecureStringToDictionary(string propertyName, System.Security.SecureString item, Dictionary<string, System.Security.SecureString> secureProperties)
        {
            secureProperties.Add(propertyName, item);
        }

        protected void AddStringToDictionary(string propertyName, string item, Dictionary<string, string> properties)
        {
            // Null or empty values are dropped, so unset switches never appear as properties.
            if (string.IsNullOrEmpty(item))
            {
                return;
            }

            if (properties.ContainsKey(propertyName))
            {
                throw new ArgumentException("You have already added this property. PropertyName: " + propertyName);
            }

            properties.Add(propertyName, item);
        }
    }
}
