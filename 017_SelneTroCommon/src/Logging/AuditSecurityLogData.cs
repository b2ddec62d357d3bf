/*
 * Defines security audit records, which add a security class column and a client host column to
 * the activity audit columns. The context-based constructors read identity and session values from
 * an ICallContext, using placeholder values when they are missing. They feed the explicit
 * constructor, which fills the two extra columns after the base constructor has run. Shorter
 * overloads pass nulls for the context, host and object fields. The parameterless constructor
 * prefills a template with fixed placeholder text.
 */
using SelneTro.Common.Communication.REST.Server;
using static SelneTro.Common.Logging.Internal.LogColumns;

namespace SelneTro.Common.Logging
{
	public class AuditSecurityLogData : ProductionLogData
    {
	    private static readonly string[] _additionalAuditColumnsBefore = { DESCRIPTION_HEADER };
		private static readonly string[] _additionalAuditColumns = { PROXY_PACKAGE_ID_HEADER, REQUEST_SEQUENCE_ID, USERDIRECTORY, USERID,
															  OBJECTID, OBJECTNAME, SECURITY_CLASS, CLIENT_HOST_NAME, SERVICE, ORIGIN, CONTEXT, COMMAND, RESULT };

		public AuditSecurityLogData(
			string userDirectory, 
			string userId, 
			string origin, 
			string proxySessionId, 
			string proxyPackageId, 
			SecurityClass securityClass, 
			string clientHostAddress, 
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
            // A null or empty host becomes NOT_AVAILABLE, so this column is never left blank.
            this[CLIENT_HOST_NAME] = !string.IsNullOrEmpty(clientHostAddress) ? clientHostAddress : NOT_AVAILABLE;
            this[SECURITY_CLASS] = GetDescription(securityClass, "Undefined");
        }

		/// <summary>
		/// Uses the same fallbacks as the activity record's context constructor, except that a null
		/// context gives NOT_AVAILABLE_SMALL_CASE as origin. The sequence id is read from the
		/// context.
		/// </summary>
		public AuditSecurityLogData(
			ICallContext callContext, 
            SecurityClass securityClass, 
			string clientHostAddress,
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
					callContext != null ? GetOrigin(callContext.Security) : NOT_AVAILABLE_SMALL_CASE,
					callContext != null ? callContext.ProxySession : ZERO,
					callContext?.TraceValue != null ? callContext.TraceValue.Proxy : ZERO, 
					securityClass,
					clientHostAddress, 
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
		/// The caller supplies the sequence id, and SYSTEM is used only when the context is null,
		/// so empty identity values from a live context pass through unchanged.
		/// </summary>
		public AuditSecurityLogData(
			ICallContext callContext,
			SecurityClass securityClass,
			string clientHostAddress,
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
					callContext != null ? GetOrigin(callContext.Security) : NOT_AVAILABLE_SMALL_CASE,
					callContext != null ? callContext.ProxySession : ZERO,
					callContext?.TraceValue != null ? callContext.TraceValue.Proxy : ZERO, 
					securityClass, 
					clientHostAddress, 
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

		/// <summary>
		/// With ten arguments this binds to the constructor that has no sequence id parameter. The
		/// null context, host, object id, object name and context string then make identity fall
		/// back to INTERNAL and SYSTEM and the sequence id to ZERO.
		/// </summary>
		public AuditSecurityLogData(
			SecurityClass securityClass,
			GarvovexService service,
			UseCase useCase,
			int resultCode,
			string resultText) :
				this(null, securityClass, null, null, null, service, null, useCase, resultCode, resultText)
		{
		}

		/// <summary>
		/// Records a successful outcome with result code 0 and text Success, on top of the same
		/// null-filled defaults.
		/// </summary>
		public AuditSecurityLogData(
			SecurityClass securityClass,
			GarvovexService service,
			UseCase useCase) :
				this(null, securityClass, null, null, null, service, null, useCase, 0, "Success")
		{
		}

		/// <summary>
		/// Most template placeholders here are literal strings, while the object name and origin
		/// use NOT_AVAILABLE.
		/// </summary>
		public AuditSecurityLogData() :
			base(null, _additionalAuditColumns, _additionalAuditColumnsBefore)
        {
            this[SECURITY_CLASS] = "N/A";
            this[CLIENT_HOST_NAME] = "N/A";
            this[REQUEST_SEQUENCE_ID] = "N/A";
            this[OBJECTID] = "0";
            this[OBJECTNAME] = NOT_AVAILABLE;
            this[SERVICE] = "Repository";
            this[CONTEXT] = "N/A";
            this[RESULT] = "N/A";
            this[ORIGIN] = NOT_AVAILABLE;
        }
    }
}
