/*
 * Groups three settings sections: an extension bundle script, a data collection opt-in and an
 * installer id, the last two each with a Processed flag. Each section stays null until assigned.
 */
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Entities
{
    public class ExtensionBundles
    {
        public string Script { get; set; }
    }

    public class DataCollection
    {
        public string Optin { get; set; }
        public bool Processed { get; set; }
    }

    public class InstallerId
    {
        public string Value { get; set; }
        public bool Processed { get; set; }
    }

    public class QrsConfiguration
    {
        public ExtensionBundles ExtensionBundles { get; set; }

        public DataCollection DataCollection { get; set; }

        public InstallerId InstallerId { get; set; }
    }
}
