using System.Collections.Generic;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Common.Utilities
{
    public static class VersionUtils
    {
        /// <summary>The version of the running program; the SDK's where a host that has none (a test runner) loaded the connector.</summary>
        public static string GetApplicationVersion()
        {
            return SDK.Common.VersionUtils.GetApplicationVersion();
        }
    }

    public static class ConnectionStringParser
    {
        /// <summary>"name=value;" pairs by name, case ignored (see QvxConnection.ParseConnectionString).</summary>
        public static Dictionary<string, string> Parse(string connectionString)
        {
            return QvxConnection.ParseConnectionString(connectionString);
        }
    }
}
