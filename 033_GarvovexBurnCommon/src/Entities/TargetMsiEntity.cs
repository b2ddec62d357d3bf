/*
 * Describes one installer package: its package id, Burn package state, product code and product
 * version as text.
 */
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Entities
{
    public class TargetMsiEntity
    {
        public string PackageId { get; set; }
        public PackageState State { get; set; }
        public string ProductCode { get; set; }
        public string ProductVersion { get; set; }
    }
}
