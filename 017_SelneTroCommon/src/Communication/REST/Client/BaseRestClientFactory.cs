/*
 * Builds BaseRESTClient instances for a base URI, each sharing the injected type resolver,
 * certificate setup and log manager. All overloads go through Create(uri, callContext), which
 * seeds StaticHeaders from the call context. The identity overloads then set the user header:
 * "INTERNAL" plus a service account id for a service, and "NONE" plus "anonymous" for anonymous
 * calls.
 */
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Communication.Communication;
using SelneTro.Communication.Security;
using SelneTro.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Autofac.Features.Indexed;
using SelneTro.ExtendedFramework.Extensions;


namespace SelneTro.Common.Communication.REST.Client
{
	public class BaseRestClientFactory : IBaseRESTClientFactory
	{
		private readonly IQSLogManager _logManager;
		private readonly ICertSetup _certSetup;
		private readonly ITypeResolver _typeResolver;

		public BaseRestClientFactory(ITypeResolver typeResolver, ICertSetup certSetup, IQSLogManager logManager)
		{
			_typeResolver = typeResolver;
			_certSetup = certSetup;
			_logManager = logManager;
		}

		public IBaseRESTClient Create(
			Uri uri,
			ICallContext callContext = null)
		{
			var baseRESTClient = new BaseRESTClient(uri, _typeResolver, _certSetup, _logManager);

			// The keys already present in StaticHeaders are handed to AsHeaders together with the
			// context, which is null when the caller omits it.
			baseRESTClient.StaticHeaders.AddRange(callContext.AsHeaders(baseRESTClient.StaticHeaders.Keys));

			return baseRESTClient;
		}
		public IBaseRESTClient Create(Uri uri, SelneTroService service, ICallContext callContext = null)
		{
			return Create(uri, "INTERNAL", CommunicationConstants.GetServiceAccountUserId(service), callContext);
		}

		public IBaseRESTClient CreateAnonymous(Uri uri, ICallContext callContext = null)
		{
			return Create(uri, "NONE", "anonymous", callContext);
		}

		public IBaseRESTClient Create(Uri uri, string userDirectory, string userId, ICallContext callContext = null)
		{
			var garvovexClient = Create(uri, callContext);
			// The user header is set after the context headers have been added, so it is applied
			// on top of them.
			garvovexClient.SetGarvovexUserHeader(userDirectory, userId);
			return garvovexClient;
		}
	}
}
