using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;

namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// A bundle that detection found related to this one.
    /// </summary>
    public class RelatedBundle
    {
        public string ProductCode { get; set; }
        public RelatedOperation RelatedOperation { get; set; }
        public RelationType RelationType { get; set; }
        public Version Version { get; set; }
    }
}
