using System.Collections.Generic;
using System.Reflection;

namespace Garvovex.Engine
{
    /// <summary>
    /// The versions this client was built with; "engine" is the engine API version, that of this
    /// assembly.
    /// </summary>
    public static class Dependencies
    {
        public static IDictionary<string, string> GetDependencies()
        {
            var version = typeof(Dependencies).Assembly.GetName().Version;
            return new Dictionary<string, string>
            {
                { "engine", $"{version.Major}.{version.Minor}.{version.Build}" }
            };
        }
    }
}
