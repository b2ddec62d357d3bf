namespace Garvovex.Connectors.SDK.Common
{
    public enum ExecutionMode
    {
        /// <summary>Started by the engine with a pipe name.</summary>
        Child,
        /// <summary>Started by hand with name=value arguments and no pipe.</summary>
        CommandLine
    }

    public static class PipeNameHelper
    {
        /// <summary>The pipe name without the Windows pipe prefix.</summary>
        public static string TidyUpPipeName(string pipeName)
        {
            return GarvovexView.Qvx.QvxLibrary.QvxPipe.TidyName(pipeName);
        }
    }

    public static class VersionUtils
    {
        /// <summary>The version of the running program, the SDK's where a host without one (a test runner) loaded the connector.</summary>
        public static string GetApplicationVersion()
        {
            return (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(VersionUtils).Assembly).GetName().Version.ToString();
        }

        public static string GetProductVersion()
        {
            return typeof(VersionUtils).Assembly.GetName().Version.ToString();
        }

        public static string GetRevision()
        {
            return typeof(VersionUtils).Assembly.GetName().Version.Revision.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
