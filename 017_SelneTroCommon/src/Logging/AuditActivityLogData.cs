/*
 * Defines activity audit records by passing ProductionLogData a description column to place before
 * the shared columns and a list of audit columns to follow. The context-based constructors read
 * identity, origin, session and trace values from an ICallContext and substitute named
 * placeholders when the context or a value is missing. Both then chain into the explicit
 * constructor, which hands every value to the base. The parameterless constructor only sets up the
 * columns, giving a template record.
 */
using SelneTro.Common.Communication.REST.Server;
using static SelneTro.Common.Logging.Internal.LogColumns;

namespace SelneTro.Common.Logging
{
	public class AuditActivityLogData : ProductionLogData
    {
		private static readonly string[] _additionalAuditColumnsBefore = { DESCRIPTION_HEADER };
		private static readonly string[] _additionalAuditColumns = { PROXY_PACKAGE_ID_HEADER, REQUEST_SEQUENCE_ID, USERDIRECTORY, USERID,
															  OBJECTID, OBJECTNAME, SERVICE, ORIGIN, CONTEXT, COMMAND, RESULT };

		public AuditActivityLogData(
			string userDirectory,
			string userId,
			string origin,
			string proxySessionId,
			string proxyPackageId,
			string requestSequenceId,
			string objectId,
			string objectName,
			string commandSignature,
			GarvovexService service,
			string context,
			UseCase useCase,
			int resultCode,
			string resultText) :
				base(userDirectory, userId, origin, proxySessionId, proxyPackageId, requestSequenceId, objectId, objectName, commandSignature, service, context, useCase, resultCode, resultText, _additionalAuditColumns, _additionalAuditColumnsBefore)
        {
        }

		/// <summary>
		/// Takes the sequence id from the context. An empty user directory or user id becomes
		/// INTERNAL or SYSTEM, and a null context gives NOT_AVAILABLE as origin and ZERO for the
		/// session, package and sequence ids.
		/// </summary>
		public AuditActivityLogData(
			ICallContext callContext,
            string objectId,
            string objectName,
            GarvovexService service,
			string context,
			UseCase useCase,
			int resultCode,
			string resultText) :
				this(                    																												
					!string.IsNullOrEmpty(callContext?.UserDirectory) ? callContext.UserDirectory : INTERNAL, 
					!string.IsNullOrEmpty(callContext?.UserId) ? callContext.UserId : SYSTEM, 
					callContext != null ? GetOrigin(callContext.Security) : NOT_AVAILABLE,
					callContext != null ? callContext.ProxySession : ZERO,
					callContext?.TraceValue != null ? callContext.TraceValue.Proxy : ZERO, 
					callContext != null ? callContext.RequestSequenceId : ZERO,
					objectId,
					objectName,
					callContext?.CommandSignature,
					service,
					context,
					useCase,
					resultCode,
					resultText)
        {
        }

		/// <summary>
		/// Unlike the constructor above, the caller supplies the request sequence id, and SYSTEM is
		/// used only for a null context, so an empty user directory or user id from a live context
		/// is passed on unchanged.
		/// </summary>
		public AuditActivityLogData(
			ICallContext callContext,
			string objectId,
			string objectName,
			string requestSequenceId,
            GarvovexService service,
			string context,
			UseCase useCase,
			int resultCode,
			string resultText) :
				this(
					callContext != null ? callContext.UserDirectory : SYSTEM,
					callContext != null ? callContext.UserId : SYSTEM, 
					callContext != null ? GetOrigin(callContext.Security) : NOT_AVAILABLE,
					callContext != null ? callContext.ProxySession : ZERO,
					callContext?.TraceValue != null ? callContext.TraceValue.Proxy : ZERO, 
					requestSequenceId, 
					objectId, 
					objectName, 
					callContext?.CommandSignature,
					service,
					context,
					useCase,
					resultCode,
					resultText)
		{
		}

		public AuditActivityLogData() :
			base(null, _additionalAuditColumns, _additionalAuditColumnsBefore)
        {
        }
    }
}
