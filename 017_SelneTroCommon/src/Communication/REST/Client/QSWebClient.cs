/*
 * A WebClientEx that adds the client certificate from the injected certificate setup to each HTTP
 * request it creates; requests of other kinds are returned unchanged.
 */
using SelneTro.Communication.Security;
using System.Net;

namespace SelneTro.Common.Communication.REST.Client
{
	public class QSWebClient : WebClientEx
	{
		private readonly ICertSetup _certSetup;

		public QSWebClient(ICertSetup certSetup)
        {
			_certSetup = certSetup;
        }

		protected override WebRequest GetWebRequest(System.Uri address)
		{
			var webRequest = base.GetWebRequest(address);
			if ( webRequest is HttpWebRequest httpWebRequest )
			{
				httpWebRequest.ClientCertificates.Add(_certSetup.ClientContainer.Certificate.MicrosoftCertificate);
			}

			return webRequest;
		}
	}
}
