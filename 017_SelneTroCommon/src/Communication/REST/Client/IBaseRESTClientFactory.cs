/*
 * Contract for creating REST clients bound to a base URI: plain, as a service account, as an
 * explicit user directory and id, or anonymous, each with an optional call context.
 */
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Communication.Communication;

namespace SelneTro.Common.Communication.REST.Client
{
	public interface IBaseRESTClientFactory
	{
		IBaseRESTClient Create(System.Uri uri, ICallContext callContext = null);
		IBaseRESTClient Create(System.Uri uri, SelneTroService service, ICallContext callContext = null);
		IBaseRESTClient Create(
			System.Uri uri,
			string userDirectory,
			string userId,
			ICallContext callContext = null);
		IBaseRESTClient CreateAnonymous(System.Uri uri, ICallContext callContext = null);
	}
}
