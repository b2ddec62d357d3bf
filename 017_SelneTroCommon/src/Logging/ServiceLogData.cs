/*
 * Log record for service calls, built on ProductionLogData with extra columns. The short
 * constructors pass null context and fall back to the call-context constructor. The call-context
 * constructors read user, origin, session and sequence data from the context, put placeholders in
 * its place when it is absent, and pass everything to the full constructor. The full constructor
 * hands the values to the base together with this class's column lists.
 */
using SelneTro.Common.Communication.REST.Server;

namespace SelneTro.Common.Logging
{
	public class ServiceLogData : ProductionLogData
	{
		// ReSharper disable once InconsistentNaming
		private static readonly string[] _additionalColumnsBefore = { "Description" };
		// ReSharper disable once InconsistentNaming
		private static readonly string[] _additionalColumns = { "ProxyPackageId", "RequestSequenceId", "UserDirectory", "UserId", "ObjectId", "ObjectName", "Service", "Origin", "Context", "Command", "Result" };

		/// <summary>
		/// Supplies the base with one leading column (Description) and eleven trailing column
		/// names.
		/// </summary>
		public ServiceLogData(string userDirectory, string userId, string origin, string proxySessionId, string proxyPackageId, string requestSequenceId, string objectId, string objectName, string commandSignature, GarvovexService service, string context, UseCase useCase, int resultCode, string resultText)
			: base(userDirectory, userId, origin, proxySessionId, proxyPackageId, requestSequenceId, objectId, objectName, commandSignature, service, context, useCase, resultCode, resultText, _additionalColumns, _additionalColumnsBefore)
		{
		}

		/// <summary>
		/// Fallbacks: a null or empty UserDirectory becomes "INTERNAL" and a null or empty UserId
		/// becomes "System". A null context gives origin "Not available" and "0" for session,
		/// package and sequence id. A context without TraceValue still gets package "0". The
		/// command signature is null when there is no context.
		/// </summary>
		public ServiceLogData(ICallContext callContext, string objectId, string objectName, GarvovexService service, string context, UseCase useCase, int resultCode, string resultText) : this(!string.IsNullOrEmpty(callContext?.UserDirectory) ? callContext.UserDirectory : "INTERNAL",
			                                   !string.IsNullOrEmpty(callContext?.UserId) ? callContext.UserId : "System",
			                                   callContext != null ? GetOrigin(callContext.Security) : "Not available",
			                                   callContext != null ? callContext.ProxySession : "0",
			                                   callContext?.TraceValue != null ? callContext.TraceValue.Proxy : "0",
			                                   callContext != null ? callContext.RequestSequenceId : "0",
			                                   objectId, objectName, callContext?.CommandSignature, service, context, useCase, resultCode, resultText)
		{
		}

		/// <summary>
		/// Unlike the overload above, this one tests only the context itself for null. A present
		/// context with an empty UserDirectory passes the empty value through, and a null context
		/// gives "System" for the directory. The sequence id always comes from the argument.
		/// </summary>
		public ServiceLogData(ICallContext callContext, string objectId, string objectName, string requestSequenceId, GarvovexService service, string context, UseCase useCase, int resultCode, string resultText) : this(
			callContext != null ? callContext.UserDirectory : "System",
			callContext != null ? callContext.UserId : "System",
			callContext != null ? GetOrigin(callContext.Security) : "Not available",
			callContext != null ? callContext.ProxySession : "0",
			callContext?.TraceValue != null ? callContext.TraceValue.Proxy : "0",
			requestSequenceId,
			objectId, objectName, callContext?.CommandSignature, service, context, useCase, resultCode, resultText)
		{
		}

		/// <summary>
		/// The eight arguments match the call-context overload with a null context, so the record
		/// gets "INTERNAL", "System", "Not available" and "0" values with result 0 and text
		/// "Success".
		/// </summary>
		public ServiceLogData(UseCase useCase, GarvovexService service) : this(null, null, null, service, null, useCase, 0, "Success")
		{
		}

		public ServiceLogData(UseCase useCase, GarvovexService service, int result, string resultText) : this(null, null, null, service, null, useCase, result, resultText)
		{
		}

		/// <summary>
		/// Passes only "0" and the two column lists to the base, without any call data.
		/// </summary>
		public ServiceLogData() : base("0", _additionalColumns, _additionalColumnsBefore)
		{
		}
	}
}
