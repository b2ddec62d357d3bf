using System;
using System.Security.Cryptography.X509Certificates;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;

namespace SelneTro.Common.Communication.Server
{
	/// <summary>
	/// Accepts a client certificate only if it is a leaf under the platform's marker and chains to
	/// the configured root.
	/// </summary>
	public class SelneTroClientCertificateValidator : ISelneTroClientCertificateValidator
	{
		private readonly ICertSetup _certSetup;

		public SelneTroClientCertificateValidator(ICertSetup certSetup)
		{
			_certSetup = certSetup;
		}

		public bool ValidateCertificate(X509Certificate2 clientCert, out string errorText, out Exception exception)
		{
			errorText = null;
			exception = null;

			try
			{
				if (clientCert == null)
				{
					errorText = "No client certificate supplied";
				}

				// Each check runs only while errorText is still null, so the first failure wins
				// and later checks are skipped.
				if (errorText == null)
				{
					// if this certificate cannot be resolved to a leaf cert, it's not from garvovex
					var dotNetCert = new DotNetCert(clientCert);
					var certType = dotNetCert.GetGarvovexExtensionValue();
					if (certType != CertType.Client)
					{
						errorText = "Client certificate invalid";
					}
				}

				if (errorText == null)
				{
					using (var chain = new X509ChainWrapper())
					{
						// skip revocation checking
						chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;

						// currently we're force-fitting a MS chain to validate certificate related to Garvovex structure
						chain.Build(clientCert);

						// The chain build should not yield any error, and should contain the root certificate structure
						if (chain.ChainStatus.Length > 0 || !chain.Contains(_certSetup.RootContainer.Certificate.MicrosoftCertificate))
						{
							// this should not normally happen, if it does there's either some external tampering or a bug that need to be looked at
							errorText = "Client certificate invalid";
						}
					}
				}
			}
			catch (Exception e)
			{
				// Any exception, including from the extension lookup or chain build, is reported
				// as a failed validation rather than rethrown.
				errorText = "Error when trying to retrieve client certificate";
				exception = e;
			}

			// Passes only when nothing was caught and every check left errorText null, so any
			// failure or exception gives false.
			return exception == null && string.IsNullOrEmpty(errorText);
		}
	}
}
