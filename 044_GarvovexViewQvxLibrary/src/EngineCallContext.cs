namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>Who in the engine made a call: the app, the user and the engine session, when the engine says.</summary>
    public class EngineCallContext
    {
        public static readonly EngineCallContext UnavailableEngineCallContext = new EngineCallContext(null, null);

        public EngineCallContext(string appId, string userId, string engineSessionId = null)
        {
            AppId = appId;
            UserId = userId;
            EngineSessionId = engineSessionId;
        }

        public string AppId { get; private set; }
        public string UserId { get; private set; }
        public string EngineSessionId { get; private set; }

        /// <summary>Further details of the call, where the engine sends them (a cloud engine: tenant, reload, request).</summary>
        public string TenantId { get; set; }
        public string UserIdType { get; set; }
        public string ReloadId { get; set; }
        public string UserDirectory { get; set; }
        public string RequestGuid { get; set; }
        public string DataSourceId { get; set; }
        public string ClientSessionId { get; set; }

        /// <summary>"AppId=.. UserId=.. EngineSessionId=.." for log lines.</summary>
        public string GetLogInfoSummary()
        {
            return "AppId=" + AppId + " UserId=" + UserId + " EngineSessionId=" + EngineSessionId;
        }
    }
}
