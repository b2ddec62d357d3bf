namespace Garvovex.Connectors.SDK.Common
{
    /// <summary>Who in the engine made a call: the app and the user, when the engine says.</summary>
    public class EngineCallContext
    {
        public static readonly EngineCallContext UnavailableEngineCallContext = new EngineCallContext(null, null);

        public EngineCallContext(string appId, string userId)
        {
            AppId = appId;
            UserId = userId;
        }

        public string AppId { get; private set; }
        public string UserId { get; private set; }
    }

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
