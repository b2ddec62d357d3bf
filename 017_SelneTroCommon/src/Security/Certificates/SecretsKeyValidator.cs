/*
 * Checks whether a certificate can yield a secrets key. It first requires two specific extensions,
 * then a private key that is accessible and exportable, and finally a successful extraction
 * through the injected factory. Each failure is logged with a hint and reported as false rather
 * than thrown.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using SelneTro.Common.Security.Cryptography;
using SelneTro.Communication.Security.Certificates;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;
using Format = SelneTro.ExtendedFramework.Extensions.Format;

namespace SelneTro.Common.Security.Certificates
{
	public class SecretsKeyValidator : ISecretsKeyValidator
	{
		private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;
		/// <summary>
		/// Factory that builds the key from a KeyContainer; it is used both by the validator itself
		/// and by callers of ExtractKeyFrom.
		/// </summary>
		private readonly Func<KeyContainer, ISecretsKey> _newSecretsKey;
		private readonly IQSLog _securityLog;

		public SecretsKeyValidator(IQSLogManager logManager, Func<KeyContainer, ISecretsKey> newSecretsKey)
		{
			_newSecretsKey = newSecretsKey;
			_securityLog = logManager.GetLogger(Facility.Security, _declaringType);
		}

		public bool HasCorrectSecretsKey(IDotNetCert cert)
		{
			// Both extensions must be present; a null lookup result means the extension is
			// missing.
			if (cert.Extensions["1.3.6.1.5.5.7.13.1"] == null ||
				cert.Extensions["1.3.6.1.5.5.7.13.2"] == null)
			{
				_securityLog.WarnFormat("Couldn't find SecretsKey extensions on certificate {0} for {1}", cert, this);
				return false;
			}

			// Quick sanity check to give early warning if user didn't mark private key exportable when performing import into windows machine store
			bool isPrivateKeyExportable;
			try
			{
				var cryptoServiceProvider = cert.PrivateKey as RSACryptoServiceProvider;
				// A private key that is not an RSACryptoServiceProvider, including a null key, is
				// treated as exportable here and left for the extraction step to reject.
				isPrivateKeyExportable = cryptoServiceProvider == null || cryptoServiceProvider.CspKeyContainerInfo.Exportable;
			}
			catch (CryptographicException) // catching 'keyset does not exist', a windows crypto thing
			{
				isPrivateKeyExportable = false;
			}

			if (!isPrivateKeyExportable)
			{
				_securityLog.WarnFormat("Can't access private key on {0}; this means database secrets key can't be extracted", cert);
				_securityLog.Warn("The above is probably due to that certificate private key wasn't marked as 'Exportable' when doing import into windows certificate store");
				return false;
			}

			try
			{
				// Success means the factory returned a non-null key; the key itself is discarded.
				return ExtractKeyFrom(new KeyContainer(cert)) != null;
			}
			catch (Exception ex)
			{
				_securityLog.Error("Failed to extract secretskey", ex);
				
				// Unwraps to the innermost exception so that a CryptographicException nested
				// inside wrapper exceptions still triggers the exportability hint.
				while (ex.InnerException != null)
				{
					ex = ex.InnerException;
				}

				if (ex is CryptographicException)
				{
					_securityLog.WarnFormat("Couldn't extract database secrets key from certificate <{0}>;", cert);
					_securityLog.Warn("Probably because certificate private key wasn't marked as 'Exportable' when doing import into windows certificate store");
				}
				return false;
			}
		}

		public ISecretsKey ExtractKeyFrom(KeyContainer keyContainer)
		{
			return _newSecretsKey(keyContainer);
		}
	}
}
