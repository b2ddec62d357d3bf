/*
 * Describes the product being installed: its version and installed version, identity, display and
 * resume data from the bootstrapper, and how each MSI relates to what is already installed.
 * Version and InstalledVersion start as empty strings, so reading them before they are set gives
 * empty rather than null; the dictionary and list properties stay null until a caller assigns
 * them.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Enums;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Entities
{
    public class ProductConfiguration
    {
        private string _version = string.Empty;
        private string _installedVersion = string.Empty;

        public string Version
        {
            get => _version;
            set => _version = value;
        }

        public string InstalledVersion
        {
            get => _installedVersion;
            set => _installedVersion = value;
        }
        
        public ProductEnum Product { get; set; }

        public string ProductName { get; set; }

        public string UniqueAppGuid { get; set; }

        public ResumeType ResumeType { get; set; }

        public string ProductNameWithPublicVersion { get; set; }

        public LaunchAction PendingLaunchAction { get; set; }

        public Display Display { get; set; }

        public RelatedOperation MsiUpgradeType { get; set; }

        public Dictionary<string, RelatedOperation> MsiRelatedOperations { get; set; }

        public bool IsPatch { get; set; }

        public List<TargetMsiEntity> TargetMsiEntities { get; set; }

        public string DocumentationUrl { get; set; }
    }
}
