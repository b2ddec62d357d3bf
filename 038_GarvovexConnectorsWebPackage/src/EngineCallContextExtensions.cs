/*
 * Copies ten identity and request fields of an EngineCallContext into a new AdditionalInfo, each
 * under its property name. The OAuth state managers attach the result to their log entries.
 */
using APIConnectorInterfaces;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage
{
    public static class EngineCallContextExtensions
    {
        public static AdditionalInfo ToAdditionalInfo(this EngineCallContext engineCallContext)
        {
            // A new AdditionalInfo is built on every call, so each log entry gets its own copy of
            // the context values.
            return new AdditionalInfo()
                .Add("UserId", engineCallContext.UserId)
                .Add("TenantId", engineCallContext.TenantId)
                .Add("UserIdType", engineCallContext.UserIdType)
                .Add("ReloadId", engineCallContext.ReloadId)
                .Add("UserDirectory", engineCallContext.UserDirectory)
                .Add("EngineSessionId", engineCallContext.EngineSessionId)
                .Add("AppId", engineCallContext.AppId)
                .Add("RequestGuid", engineCallContext.RequestGuid)
                .Add("DataSourceId", engineCallContext.DataSourceId)
                .Add("ClientSessionId", engineCallContext.ClientSessionId)
                ;
        }
    }
}
