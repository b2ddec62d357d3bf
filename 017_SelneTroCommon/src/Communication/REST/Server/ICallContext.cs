/*
 * Describes the per-call context carried through REST handling: security, trace value, user
 * identity, proxy details, the wrapped HTTP request, capabilities and request metadata.
 * ICallContext exposes these read-only and fills them through SetContext, while
 * ICallContextInitializer offers matching Initialize overloads. String overloads take security and
 * capabilities as raw strings, while the typed overloads take CallContextSecurity and a capability
 * sequence. The client factory turns a context into outgoing headers.
 */
using SelneTro.Common.Communication.Server;
using SelneTro.ExtendedFramework.Extensions;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Specialized;
using Newtonsoft.Json;


namespace SelneTro.Common.Communication.REST.Server
{
	public interface ICallContext
	{
        CallContext.CallContextSecurity Security { get; }

        TraceValue TraceValue { get; }

        string UserDirectory { get; }

        string UserId { get; }

        CallContext.ProxyInformation Proxy { get; }
        string ProxySession { get; }

        IHttpListenerRequestWrapper HttpRequest { get; }
        IEnumerable<string> Capabilities { get; }
        string RequestSequenceId { get; }
        string CommandSignature { get; }
		StringDictionary AdditionalInfo { get; }

		string OriginatorContextId { get; }
		string UserName { get; }
		IEnumerable<string> UserAttributes { get; }

		/// <summary>
		/// This overload takes no user directory, id, name or attributes.
		/// </summary>
		void SetContext(
			string security,
			TraceValue traceValue,
			CallContext.ProxyInformation proxy,
			IHttpListenerRequestWrapper httpRequest = null,
			string capabilities = null,
			string originatorContextId = "");

		/// <summary>
		/// Omitted string arguments default to empty strings, not null, while userAttributes
		/// defaults to null.
		/// </summary>
		void SetContext(
			string security,
			TraceValue traceValue,
			string userDirectory,
			string userId,
			CallContext.ProxyInformation proxy,
			IHttpListenerRequestWrapper httpRequest = null,
			string capabilities = null,
			string requestSeqId = "",
			string commandSignature = "",
			string originatorContextId = "",
			string userName = "",
			IEnumerable<string> userAttributes = null);

		/// <summary>
		/// Typed form: the security value and capabilities are passed already parsed instead of as
		/// strings.
		/// </summary>
		void SetContext(
			CallContext.CallContextSecurity security,
			TraceValue traceValue,
			string userDirectory,
			string userId,
			CallContext.ProxyInformation proxy,
			IHttpListenerRequestWrapper httpRequest = null,
			IEnumerable<string> capabilities = null,
			string requestSeqId = "",
			string commandSignature = "",
			string originatorContextId = "",
			string userName = "",
			IEnumerable<string> userAttributes = null);
	}

	public interface ICallContextInitializer
	{
		void Initialize(string security,
			TraceValue traceValue,
			CallContext.ProxyInformation proxy,
			IHttpListenerRequestWrapper httpRequest = null,
			string capabilities = null,
			string originatorContextId = "");

		void Initialize(
			string security,
			TraceValue traceValue,
			string userDirectory,
			string userId,
			CallContext.ProxyInformation proxy,
			IHttpListenerRequestWrapper httpRequest = null,
			string capabilities = null,
			string requestSeqId = "",
			string commandSignature = "",
			string originatorContextId = "");


		/// <summary>
		/// The only Initialize overload that carries userName and userAttributes, grouped with
		/// directory and id in one tuple.
		/// </summary>
		void Initialize(
			string security,
			TraceValue traceValue,
			CallContext.ProxyInformation proxy,
			(string userDirectory, string userId, string userName, IEnumerable<string> userAttributes) userInfo,
			IHttpListenerRequestWrapper httpRequest = null,
			string capabilities = null,
			string requestSeqId = "",
			string commandSignature = "",
			string originatorContextId = "");

		/// <summary>
		/// Typed counterpart of the user-id overload, taking parsed security and a capability
		/// sequence.
		/// </summary>
		void Initialize(
			CallContext.CallContextSecurity security,
			TraceValue traceValue,
			string userDirectory,
			string userId,
			CallContext.ProxyInformation proxy,
			IHttpListenerRequestWrapper httpRequest = null,
			IEnumerable<string> capabilities = null,
			string requestSeqId = "",
			string commandSignature = "",
			string originatorContextId = "");
	}
}
